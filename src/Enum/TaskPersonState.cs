using System;

namespace IxteNix.Enum
{
    /// <summary>
    /// Values are stored as numbers, so keep the gap between 5 and 9.
    /// </summary>
    public enum TaskPersonState
    {
        Tobe=0, //待领取
        Accept=1, //领取
        Lose=2,  //放弃
        Execute=3,//执行
        Abandon=4,//失败
        Done=5,//完成
        FailFinish=9,//失败关闭
        SuccessFinish=10//成功关闭
    }
}
