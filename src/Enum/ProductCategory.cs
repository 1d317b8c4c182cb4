/*
 * Maps the three integer product category constants to display labels through a dictionary filled
 * once in the static constructor.
 */
using System;
using System.Collections.Generic;

namespace IxteNix.Enum
{
    public class ProductCategory
    {
        public const int xianHuo = 1;
        public const int dingZhi = 2;
        public const int dianZiWenJian = 3;

        private static Dictionary<int, string> map;
        static ProductCategory()
        {
            if (map == null)
            {
                map = new Dictionary<int, string>();
                map.Add(xianHuo, "现货类");
                map.Add(dingZhi, "定制类");
                map.Add(dianZiWenJian, "电子文件");
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for any value other than 1, 2 or 3.
        /// </summary>
        public static string getText(int value)
        {
            return map[value];
        }

    }
}
