using System;

namespace IxteNix.Enum
{
    /// <summary>
    /// 定制订单状态
    /// </summary>
    public enum LabOrderState
    {
        //默认
        def = 0,

        //进行中
        sign = 1,

        //完成
        finish = 5,

        //过期
        expire = 6,
    }
}
