using Core.tree;

namespace Streletc
{
    public class StreletcExpanderTreeNode : CustomTreeNode
    {
    }
}
