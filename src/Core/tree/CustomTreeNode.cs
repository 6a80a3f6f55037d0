using System.Windows.Forms;

namespace Core.tree
{
    public class CustomTreeNode : TreeNode
    {
        public string LoadedData { get; set; }
    }
}
