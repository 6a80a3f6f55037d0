using Core.tree;

namespace Streletc
{
    public class StreletcSensorTreeNode : CustomTreeNode
    {
    }
}
