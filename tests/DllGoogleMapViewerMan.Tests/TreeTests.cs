using System.Windows.Forms;
using CommonCustomControlLib;
using Xunit;

namespace DllGoogleMapViewerMan.Tests
{
    public class TreeTests
    {
        // The GIS tree's check (CustomGISObjectTreeView_AfterCheck): a layer or building takes its children with it;
        // a layer stays checked while any of its objects is, any other parent only while all its children are.
        [Fact]
        public void CheckingABuildingCarriesItsFloorsAndSetsTheParents()
        {
            TreeNode layer = Node("Layer 1", "_LAYER_", true);
            TreeNode building = Node("Tower", "_BUILDING_", true);
            TreeNode floor1 = Node("1F", "_FLOOR_", true);
            TreeNode floor2 = Node("2F", "_FLOOR_", true);
            // An empty Name marks an ordinary object, neither layer, building nor floor.
            TreeNode camera = Node("Gate camera", "", true);
            building.Nodes.AddRange(new[] { floor1, floor2 });
            layer.Nodes.AddRange(new[] { building, camera });

            Uncheck(building);
            Assert.False(floor1.Checked || floor2.Checked);
            // A layer stays checked while any child is checked; here the camera still is.
            Assert.True(layer.Checked);                          // the camera is still shown

            floor1.Checked = true;
            GoogleMapCommonLib.ParentTreeNodeCheck(floor1, true);
            // A building needs all of its floors checked.
            Assert.False(building.Checked);                      // 2F is still off

            floor2.Checked = true;
            GoogleMapCommonLib.ParentTreeNodeCheck(floor2, true);
            Assert.True(building.Checked);

            camera.Checked = false;
            GoogleMapCommonLib.ParentTreeNodeCheck(camera, false);
            Assert.True(layer.Checked);                          // the building is shown

            floor1.Checked = false;
            GoogleMapCommonLib.ParentTreeNodeCheck(floor1, false);
            // The building lost a floor and the camera is off, so the layer has no checked child
            // left.
            Assert.False(building.Checked || layer.Checked);     // nothing in the layer is shown any more
        }

        private static void Uncheck(TreeNode node)
        {
            node.Checked = false;
            // The children are updated first, so the parent check sees their new state.
            GoogleMapCommonLib.ChildTreeNodeCheck(node, node.Checked);
            GoogleMapCommonLib.ParentTreeNodeCheck(node, node.Checked);
        }

        // Ctrl+F in the GIS tree (layer / building / floor / device): pre-order going down, its reverse going up,
        // wrapping once and stopping at the start node; case is ignored and part of a name matches.
        [Theory]
        [InlineData("Layer1", true, "gate", true, "Gate camera")]
        [InlineData("Layer2", true, "gate", true, "Gate camera")]
        [InlineData("Gate camera", true, "zzz", false, "Gate camera")]
        [InlineData("Layer2", false, "cam-2f", true, "Cam-2F")]
        public void FindInTheGisTree(string from, bool down, string text, bool found, string selected)
        {
            CustomScrollTree tree = new CustomScrollTree();
            TreeNode layer1 = tree.treeView.Nodes.Add("Layer1");
            TreeNode tower = layer1.Nodes.Add("Tower");
            tower.Nodes.Add("1F").Nodes.Add("Cam-1F");
            tower.Nodes.Add("2F").Nodes.Add("Cam-2F");
            layer1.Nodes.Add("Gate camera");
            tree.treeView.Nodes.Add("Layer2").Nodes.Add("Parking camera");
            // The search starts from the selected node.
            tree.treeView.SelectedNode = FindByText(tree.treeView.Nodes, from);

            Assert.Equal(found, GoogleMapCommonLib.FindMatchingText(down, text, false, tree));
            Assert.Equal(selected, tree.treeView.SelectedNode.Text);
        }

        private static TreeNode Node(string text, string name, bool isChecked)
        {
            return new TreeNode(text) { Name = name, Checked = isChecked };
        }

        private static TreeNode FindByText(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text) return node;
                TreeNode inner = FindByText(node.Nodes, text);
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
