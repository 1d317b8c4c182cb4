/*
 * Plain classes for a menu tree: MyMenu holds the top-level items and each MyMenuItem nests
 * further items in children.
 */
using System.Collections.Generic;
using Castle.ActiveRecord;

namespace IxteNix
{
    public class MyMenu
    {
        public List<MyMenuItem> MList { get; set; }
    }

    public class MyMenuItem
    {
        public string id { get; set; }
        public string iconCls { get; set; }
        public string text { get; set; }
        public string url { get; set; }
        public List<MyMenuItem> children { get; set; }
    }
}
