/*
 * Routes unsolicited server messages to one of five events using plain substring tests on the raw
 * text, and raises at most one event per message. The tests run in a fixed order and the first
 * match wins. For example, a text containing "command", "message" and "kick" goes only to
 * CommandHandler. Each raise wraps the unchanged string in an ActPushEventArgs. If the matching
 * event has no subscribers, the message is silently dropped.
 */
using System;

namespace GarreRia.Core.Communication
{
    class ActivePushMsgManager
    {
        public event EventHandler<ActPushEventArgs> NotificationHandler;
        public event EventHandler<ActPushEventArgs> InviteExpertHandler;
        public event EventHandler<ActPushEventArgs> AssistanceHandler;
        public event EventHandler<ActPushEventArgs> CommandHandler;
        public event EventHandler<ActPushEventArgs> KickHandler;

        public void ActivePushHandler(string msg)
        {
            // Order matters: command, then assistance, then remote_debug_invite, then kick, then
            // notification. A text that matches none of them is ignored. msg must not be null,
            // since Contains is called on it directly.
            if ((msg.Contains("command") && msg.Contains("message")))
            {
                RecvCommandInfo(msg);
                return;
            }

            if ((msg.Contains("assistance") && msg.Contains("message")))
            {
                RecvAssistanceInfo(msg);
                return;
            }

            if ((msg.Contains("remote_debug_invite") && msg.Contains("message")))
            {
                RecvInviteExpertInfo(msg);
                return;
            }

            // Unlike the three tests above, kick and notification need no "message" substring, so
            // they catch looser texts.
            if (msg.Contains("kick"))
            {
                RecvKickInfo(msg);
                return;
            }

            if (msg.Contains("notification"))
            {
                RecvNotificationInfo(msg);
                return;
            }
        }

        private void RecvNotificationInfo(string msg)
        {
            if (NotificationHandler != null)
            {
                var e = new ActPushEventArgs(msg);
                NotificationHandler(this, e);
            }
        }

        private void RecvAssistanceInfo(string msg)
        {
            if (AssistanceHandler != null)
            {
                var e = new ActPushEventArgs(msg);
                AssistanceHandler(this, e);
            }
        }

        private void RecvCommandInfo(string msg)
        {
            if (CommandHandler != null)
            {
                var e = new ActPushEventArgs(msg);
                CommandHandler(this, e);
            }
        }

        private void RecvInviteExpertInfo(string msg)
        {
            if (InviteExpertHandler != null)
            {
                var e = new ActPushEventArgs(msg);
                InviteExpertHandler(this, e);
            }
        }

        private void RecvKickInfo(string msg)
        {
            if (KickHandler != null)
            {
                var e = new ActPushEventArgs(msg);
                KickHandler(this, e);
            }
        }
    }
}
