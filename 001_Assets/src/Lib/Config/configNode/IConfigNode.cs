/*
 * Looks up a column by name on one parsed config row, returning its raw text.
 */
namespace lib.config.configNode
{
    /// <summary>
    /// 配置表中解析后的一行：按列名读取原始字符串
    /// </summary>
    public interface IConfigNode
    {
        string ReadAttr(string _attrName);
    }
}
