/*
 * A config row contract: fill the fields from one parsed node and expose the row's key.
 */
using lib.config.configNode;

namespace lib.config
{
    /// <summary>
    /// 配置表的一行：从节点读取字段，GetKey 为表内唯一的键
    /// </summary>
    public interface IConfig
    {
        void ReadOneNode(IConfigNode _node);
        int GetKey();
    }
}
