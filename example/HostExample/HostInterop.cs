/*
 * One object serves as every interop the example hands out. Each call is printed through Show, and
 * every bool-returning member returns true, so selects, removals and closes are always accepted;
 * void members drop that result. The OnSelect and OnUnSelect overloads differ only in their
 * parameter types, which lets one class satisfy the several channel-control interfaces.
 */
using System;
using System.Collections.Generic;
using GarreRia.Core.Interface;

namespace HostExample
{
    /// <summary>
    /// The example's interop for the channel controls and the remote-debug plug-in: accepts every
    /// select and removal, names each channel, and prints each call on the console.
    /// </summary>
    internal class HostInterop : RenroTia.Interface1.IChannelControlInterop,
        BrisaTix.Interface1.IBodeChannelControlInterop,
        BraneVan.Interface1.IFFTChannelControlInterop,
        IxvoDor.Interface1.IChannelParameterControlInterop,
        ICommunicationInterop
    {
        /// <summary>
        /// Always returns true after printing, so it can serve as the whole body of the accepting
        /// members.
        /// </summary>
        private static bool Show(string call)
        {
            Console.WriteLine(call);
            return true;
        }

        public bool OnSelect(string moduleId, int channelIndex) => Show($"OnSelect {moduleId} {channelIndex}");

        public bool OnUnSelect(string moduleId, int channelIndex) => Show($"OnUnSelect {moduleId} {channelIndex}");

        /// <summary>
        /// A list of 0, 1, 2 prints "OnBodeCalculate 0,1,2".
        /// </summary>
        public void OnBodeCalculate(IList<int> channelIndexCollection) => Show("OnBodeCalculate " + string.Join(",", channelIndexCollection));

        public bool OnSelect(int channelIndex) => Show($"OnSelect {channelIndex}");

        public bool OnUnSelect(int channelIndex) => Show($"OnUnSelect {channelIndex}");

        public bool OnSelect(string moduleId, string channelIndex) => Show($"OnSelect {moduleId} {channelIndex}");

        public bool OnUnSelect(string moduleId, string channelIndex) => Show($"OnUnSelect {moduleId} {channelIndex}");

        public bool OnRemove(string moduleId, string channelIndex) => Show($"OnRemove {moduleId} {channelIndex}");

        public bool OnRemoveModule(string moduleId) => Show($"OnRemoveModule {moduleId}");

        public bool OnActivatedItemChanged(string moduleId, string channelIndex) => Show($"OnActivatedItemChanged {moduleId} {channelIndex}");

        public void OnChannelModeChanged(int mode) => Show($"OnChannelModeChanged {mode}");

        /// <summary>
        /// Names follow the channel index: index "2" gives "CH2", the same names Program gives its
        /// channels.
        /// </summary>
        public string OnGetChannelName(string moduleId, string channelIndex)
        {
            Show($"OnGetChannelName {moduleId} {channelIndex}");
            return "CH" + channelIndex;
        }

        /// <summary>
        /// The time is printed in the current culture's default date format.
        /// </summary>
        public void WriteLog(int code, string message, DateTime time) => Show($"WriteLog {code} {message} {time}");

        public void OnConnectionChanged(int state, string errorMessage) => Show($"OnConnectionChanged {state} {errorMessage}");

        public void OnRecvData(string sNet, string dst, string data) => Show($"OnRecvData {sNet} {dst} {data}");

        public bool OnClose(bool debugBreak) => Show($"OnClose {debugBreak}");
    }
}
