using System;

namespace IxteNix.Enum
{
    /// <summary>
    /// 外协状态
    /// </summary>
    public enum XiuState
    {
        None = 0,
        Sure = 1, //确认接单
        Receive=2, 
        Ing = 3, 
        Finish = 4
        
        ,
        /// <summary>
        /// Apply is numerically after Finish, so don't treat the order as progression.
        /// </summary>
        Apply=5 //申请取消
    }
}
