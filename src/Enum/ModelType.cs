using System;

namespace IxteNix.Enum
{
    /// <summary>
    /// 统一枚举类型
    /// </summary>
    public enum ModelType
    {
        //发布作品
        ewu = 1
        
        ,
        //求购交易
        wishs = 2,

        //人才招聘
        recruit = 3

        ,
        //悬赏任务
        task = 4,

        // 外协发布
        assn = 5

        ,
        //新闻发布
        news = 6

        ,
        //画廊发布
        cop = 7,

        //求购发布
        qkrecruit=8
    }

}
