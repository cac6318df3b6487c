/*
 * Carries the raw text of one pushed server message to push event subscribers; only the
 * constructor sets it.
 */
using System;

namespace GarreRia.Core.Communication
{
    class ActPushEventArgs : EventArgs
    {
        public ActPushEventArgs(string msg)
        {
            // Initialize Event Data
            PushMsg = msg;
        }

        public string PushMsg
        {
            get;
            private set;
        }
    }
}
