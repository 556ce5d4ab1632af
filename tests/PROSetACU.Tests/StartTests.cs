/*
 * Starts the whole form and checks its first screen: the tree lists the three present adapters,
 * the first one is selected, its information table comes to show its bus location, and no message
 * has been shown.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PROSetACU.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartListsThePresentAdaptersAndShowsTheFirstOnesInformation()
        {
            var form = Harness.Start();
            {
                Assert.Equal(new[] { "Ethernet Adapter 1", "Ethernet Adapter 2", "Ethernet Adapter 3" },
                             form.MiniportTreeView.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Ethernet Adapter 1", form.MiniportTreeView.SelectedNode.Text);
                Harness.Pump(() => form.AdapterInformation.AITable.Controls.Cast<Control>().Any(c => c.Text == "PCI Bus 3, device 0, function 0"));
                Assert.Empty(Harness.Shown);
            }
        }
    }
}
