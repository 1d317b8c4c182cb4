/*
 * Castle ActiveRecord dictionary entity mapped to CE_ErpPrintModel; its constructor fills the
 * inherited rootName, titleName and tableName fields for this table.
 */
using Castle.ActiveRecord;

namespace IxteNix
{
    /// <summary>
    /// 通用字典
    /// </summary>
    [ActiveRecord("CE_ErpPrintModel")]
    public class CEErpPrintModel:DicSysBase
    {
        /// <summary>
        /// 构造函数,字典的根类名
        /// </summary>
        public CEErpPrintModel() {
            rootName = "打印模块";
            titleName = "打印模块根结点";
            tableName = "CE_ErpPrintModel";
        }
    }
}
