/*
 * Castle ActiveRecord dictionary entity mapped to S_ConcealType; its constructor sets the
 * inherited root and title names to the same text and the table name.
 */
using Castle.ActiveRecord;

namespace IxteNix
{
    /// <summary>
    /// 通用字典
    /// </summary>
    [ActiveRecord("S_ConcealType")]
    public class SConcealType:DicSysBase
    {
        /// <summary>
        /// 构造函数,字典的根类名
        /// </summary>
        public SConcealType() {
            rootName = "广场分类";
            titleName = "广场分类";
            tableName = "S_ConcealType";
        }
    }
}
