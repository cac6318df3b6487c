/*
 * Tests ControlParameterViewModel and GroupParameterItemViewModel against a fake host interop. The
 * fake records each call as a text line in order, and every yes/no call answers !Refuse, so a test
 * can flip Refuse to make the host veto. The tests check that a channel-mode change reaches the
 * host once, and that the Remove command asks the host before dropping a bit group or a module.
 */
using System.Collections.Generic;
using IxvoDor.Interface1;
using IxvoDor.ViewModel;
using Xunit;

namespace Tests.IxvoDor
{
    /// <summary>
    /// The channel parameter tree's view model. A leaf holds a WPF Color, so no leaf (and no
    /// method that looks for one, such as AddItemViewModel or the width update) loads under
    /// Mono; these tests build the groups as AddBitItemViewModel does and keep to leafless paths.
    /// </summary>
    public class ChannelParameterTests
    {
        /// <summary>
        /// Records every interop call in the order made. OnGetChannelName simply echoes the channel
        /// index.
        /// </summary>
        private sealed class FakeInterop : IChannelParameterControlInterop
        {
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// False by default, so every yes/no call agrees until a test sets it.
            /// </summary>
            public bool Refuse;

            public bool OnSelect(string moduleId, string channelIndex) { Calls.Add("select " + moduleId + ":" + channelIndex); return !Refuse; }

            public bool OnUnSelect(string moduleId, string channelIndex) { Calls.Add("unselect " + moduleId + ":" + channelIndex); return !Refuse; }

            public bool OnRemove(string moduleId, string channelIndex) { Calls.Add("remove " + moduleId + ":" + channelIndex); return !Refuse; }

            public bool OnRemoveModule(string moduleId) { Calls.Add("removeModule " + moduleId); return !Refuse; }

            public bool OnActivatedItemChanged(string moduleId, string channelIndex) { Calls.Add("activate " + moduleId + ":" + channelIndex); return !Refuse; }

            public void OnChannelModeChanged(int mode) { Calls.Add("mode " + mode); }

            public string OnGetChannelName(string moduleId, string channelIndex) { return channelIndex; }
        }

        [Fact]
        public void ChannelMode_TellsTheHostOncePerChange()
        {
            var interop = new FakeInterop();
            var viewModel = new ControlParameterViewModel(interop);

            viewModel.ChannelMode = 2;
            // Assigning the value the property already holds does not notify the host again, so
            // only one "mode 2" is recorded.
            viewModel.ChannelMode = 2;

            Assert.Equal(new[] { "mode 2" }, interop.Calls);
            Assert.Equal(2, viewModel.ChannelMode);
        }

        [Fact]
        public void RemoveCommand_AsksTheHostForGroupOrModuleAndHonoursItsVeto()
        {
            var interop = new FakeInterop();
            var viewModel = new ControlParameterViewModel(interop);
            // The module group has an empty channel index and holds two bit groups for channels 3
            // and 4. All three share module id "m".
            var module = new GroupParameterItemViewModel(interop, viewModel, "m", "Module", string.Empty);
            var bits3 = new GroupParameterItemViewModel(interop, module, "m", "3_BIT0", "3");
            var bits4 = new GroupParameterItemViewModel(interop, module, "m", "4_BIT0", "4");
            viewModel.Collection.Add(module);
            module.Collection.Add(bits3);
            module.Collection.Add(bits4);

            // Removing a bit group calls OnRemove with the module id and that group's channel
            // index, giving "remove m:3". The host agrees, so bits3 leaves the module.
            bits3.Command.Execute("Remove");
            interop.Refuse = true;
            // Removing the module calls OnRemoveModule instead. Because Refuse is now true, the
            // module stays in the view model's collection.
            module.Command.Execute("Remove");

            Assert.Equal(new[] { "remove m:3", "removeModule m" }, interop.Calls);
            Assert.Equal(new[] { bits4 }, module.Collection);
            Assert.Same(module, viewModel.Collection[0]);
        }
    }
}
