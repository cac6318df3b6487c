using System.Collections.Generic;
using BrisaTix.Model;
using BrisaTix.ViewModel;
using Xunit;

namespace Tests.BrisaTix
{
    /// <summary>
    /// The Bode channel picker's view model. OnBodeCalculate holds a WPF MessageBox in its own
    /// body, so it cannot load under Mono and no interop call is reachable here; the host is
    /// passed as null.
    /// </summary>
    public class BodeChannelTests
    {
        private static ControlViewModel Build(List<string> raised)
        {
            var info = new ChannelInfo();
            info.Collection.Add(new ChannelItem { Name = "ch3", ChannelIndex = 3 });
            info.Collection.Add(new ChannelItem { Name = "ch5", ChannelIndex = 5 });
            var viewModel = new ControlViewModel(null);
            viewModel.UpdateViewModel(info);
            viewModel.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            return viewModel;
        }

        /// <summary>Ticks a leaf as a click does: the binding sets State, then the handler runs.</summary>
        private static void Click(ControlViewModel viewModel, LeafItemViewModel leaf)
        {
            leaf.State = true;
            viewModel.OnItemChecked(leaf);
        }

        [Fact]
        public void BodeButton_IsEnabledOnlyForOneChannelInEachList()
        {
            var raised = new List<string>();
            ControlViewModel viewModel = Build(raised);
            var a1 = viewModel.ControlItemViewModelA1.Collection;

            Click(viewModel, (LeafItemViewModel)a1[0]);
            Assert.False(viewModel.EnabledButton);
            viewModel.OnItemDblClick((LeafItemViewModel)viewModel.ControlItemViewModelA2.Collection[1]);
            Assert.True(viewModel.EnabledButton);
            Click(viewModel, (LeafItemViewModel)a1[1]);

            Assert.False(viewModel.EnabledButton);
            Assert.Equal(3, raised.FindAll(n => n == "EnabledButton").Count);
        }

        [Fact]
        public void ReleaseAndUpdate_RefreshTheBodeButton()
        {
            var raised = new List<string>();
            ControlViewModel viewModel = Build(raised);
            viewModel.OnItemDblClick((LeafItemViewModel)viewModel.ControlItemViewModelA1.Collection[0]);
            viewModel.OnItemDblClick((LeafItemViewModel)viewModel.ControlItemViewModelA2.Collection[0]);
            Assert.True(viewModel.EnabledButton);
            raised.Clear();

            viewModel.Release();

            Assert.Equal(new[] { "EnabledButton" }, raised);
            Assert.False(viewModel.EnabledButton);
            raised.Clear();
            viewModel.UpdateViewModel(new ChannelInfo());
            Assert.Equal(new[] { "EnabledButton" }, raised);
        }
    }
}
