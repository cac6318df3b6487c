/*
 * Each test builds the same tree with Build and a recording fake host, sets leaf and group states
 * through the view model's update methods, may make the fake refuse some channels, then checks the
 * State flags and the exact order of host calls. The fake's Calls log keeps everything since
 * Build, so later assertions in a test also see calls from its earlier steps.
 */
using System.Collections.Generic;
using System.Linq;
using RenroTia.Interface1;
using RenroTia.Model;
using RenroTia.ViewModel;
using Xunit;

namespace Tests.RenroTia
{
    /// <summary>
    /// The scope channel picker's view model as the host drives it. OnItemChecked (and so the
    /// sixty-channel limit, the select veto and group ticking) shows a WPF MessageBox in the
    /// same method chain and cannot load under Mono; these tests keep to the other paths, and
    /// tick a group only while the control is disabled, which returns before that chain.
    /// </summary>
    public class ChannelControlTests
    {
        /// <summary>
        /// Logs each call as "select" or "unselect" plus "module:index", in order. It vetoes by
        /// returning false for any index in Refused, which a test may change between steps.
        /// </summary>
        private sealed class FakeInterop : IChannelControlInterop
        {
            public readonly List<string> Calls = new List<string>();
            public readonly HashSet<int> Refused = new HashSet<int>();

            public bool OnSelect(string moduleId, int channelIndex)
            {
                Calls.Add("select " + moduleId + ":" + channelIndex);
                return !Refused.Contains(channelIndex);
            }

            public bool OnUnSelect(string moduleId, int channelIndex)
            {
                Calls.Add("unselect " + moduleId + ":" + channelIndex);
                return !Refused.Contains(channelIndex);
            }
        }

        /// <summary>
        /// Every leaf uses module "m", so the channel index alone tells leaves apart in Refused and
        /// UpdateItemState.
        /// </summary>
        private static LeafChannelItem Leaf(int index)
        {
            return new LeafChannelItem { Name = "ch" + index, ModuleId = "m", ChannelIndex = index };
        }

        /// <summary>Group "Motor" holding a RootGroup {1, 2} and a nested group "Sub" {3}.</summary>
        private static ControlViewModel Build(FakeInterop interop, out GroupItemViewModel motor)
        {
            var root = new GroupChannelItem { Name = "RootGroup" };
            root.Collection.Add(Leaf(1));
            root.Collection.Add(Leaf(2));
            var sub = new GroupChannelItem { Name = "Sub" };
            sub.Collection.Add(Leaf(3));
            var group = new GroupChannelItem { Name = "Motor" };
            group.Collection.Add(root);
            group.Collection.Add(sub);
            var info = new ChannelInfo();
            info.Collection.Add(group);

            var viewModel = new ControlViewModel(interop);
            viewModel.UpdateViewModel(info);
            // Motor is the only top-level entry, so it is Collection[0].
            motor = (GroupItemViewModel)viewModel.Collection[0];
            return viewModel;
        }

        [Fact]
        public void Update_MergesRootGroupChildrenIntoTheirGroup()
        {
            GroupItemViewModel motor;
            Build(new FakeInterop(), out motor);

            // The RootGroup node itself is gone: its leaves sit directly under Motor, ahead of
            // Sub.
            Assert.Equal(new[] { "ch1", "ch2", "Sub" }, motor.Collection.Select(i => i.Name));
        }

        [Fact]
        public void ClearSelectedItem_StopsAtTheHostsVetoAndKeepsTheRest()
        {
            var interop = new FakeInterop();
            GroupItemViewModel motor;
            ControlViewModel viewModel = Build(interop, out motor);
            var leaf1 = (LeafItemViewModel)motor.Collection[0];
            var leaf2 = (LeafItemViewModel)motor.Collection[1];
            var leaf3 = (LeafItemViewModel)((GroupItemViewModel)motor.Collection[2]).Collection[0];
            // Ticks all three leaves of module "m" through the module-wide update, without host
            // calls.
            viewModel.UpdateModuleItemState("m", true);
            interop.Refused.Add(2);

            // Expected: leaf 1 is released, the veto on leaf 2 stops the pass, and leaf 3 is never
            // asked about.
            viewModel.ClearSelectedItem();

            Assert.Equal(new[] { false, true, true }, new[] { leaf1.State, leaf2.State, leaf3.State });
            interop.Refused.Clear();
            // The second pass asks only for the leaves still ticked (2 and 3), so the log holds
            // m:2 twice and m:1 once.
            viewModel.ClearSelectedItem();
            Assert.Equal(new[] { "unselect m:1", "unselect m:2", "unselect m:2", "unselect m:3" }, interop.Calls);
            Assert.False(leaf2.State || leaf3.State);
        }

        [Fact]
        public void GroupUnChecked_ReleasesEveryTickedLeafAndRestoresAVetoedOne()
        {
            var interop = new FakeInterop();
            GroupItemViewModel motor;
            ControlViewModel viewModel = Build(interop, out motor);
            var sub = (GroupItemViewModel)motor.Collection[2];
            // Leaves 1 and 3 and group Sub are ticked and leaf 2 is not, so no unselect is
            // expected for channel 2.
            viewModel.UpdateItemState("m", 1, true);
            viewModel.UpdateItemState("m", 3, true);
            sub.State = true;
            interop.Refused.Add(3);

            viewModel.OnGroupItemUnChecked(motor);

            // Only ticked leaves are released, in tree order. Vetoed leaf 3 keeps its tick, yet
            // Sub's own tick is still cleared.
            Assert.Equal(new[] { "unselect m:1", "unselect m:3" }, interop.Calls);
            Assert.False(((LeafItemViewModel)motor.Collection[0]).State);
            Assert.True(((LeafItemViewModel)sub.Collection[0]).State);
            Assert.False(sub.State);
        }

        [Fact]
        public void DisabledControl_DisablesLeavesAndIgnoresLeafAndGroupClicks()
        {
            var interop = new FakeInterop();
            GroupItemViewModel motor;
            ControlViewModel viewModel = Build(interop, out motor);
            var leaf1 = (LeafItemViewModel)motor.Collection[0];
            var leaf2 = (LeafItemViewModel)motor.Collection[1];
            viewModel.UpdateItemState("m", 1, true);

            // After disabling, expected: leaves disabled, no host calls, leaf states unchanged,
            // and each group click undone.
            viewModel.Enabled = false;
            viewModel.OnItemUnChecked(leaf1);
            viewModel.OnItemDblClick(leaf2);
            motor.State = true;
            viewModel.OnGroupItemChecked(motor);
            // Read here because the next line sets State itself; the view model should already
            // have turned the tick back off.
            bool tickedGroupStays = motor.State;
            motor.State = false;
            viewModel.OnGroupItemUnChecked(motor);

            Assert.False(leaf1.Enabled);
            Assert.Empty(interop.Calls);
            Assert.Equal(new[] { true, false }, new[] { leaf1.State, leaf2.State });
            Assert.False(tickedGroupStays);
            // The untick on a disabled control is reverted, so Motor is ticked again.
            Assert.True(motor.State);
        }
    }
}
