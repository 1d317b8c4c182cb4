using System;

namespace IxteNix.Enum
{
    /// <summary>
    /// 作品状态
    /// </summary>
    public enum GoodsState
    {
        //默认
        none = 0,

        //发布（可修改，发布也可置空）
        publish = 1,

        //修改（购买者，原作者置空）
        close = 2,

        //完成
        finish = 5
    }
}
