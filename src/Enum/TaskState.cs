using System;

namespace IxteNix.Enum
{
    /// <summary>
    /// Finish is 5 and nothing uses 4; existing values must stay as they are.
    /// </summary>
    public enum TaskState
    {
        NoPub=0,//待发布
        Pubed=1,//发布
        Execute=2,//进行中
        Close=3,//关闭
        Finish=5//完成

    }
}
