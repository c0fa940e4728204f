// Stand-in for the Helpshift plug-in: the show calls record the page opened with its meta data, and
// the unread count is answered from its own inbox by SendMessage to the HS object, as the plug-in
// does.
using System.Collections.Generic;
using Newtonsoft.Json;
using StandIns;
using UnityEngine;

namespace Helpshift
{
    public sealed class HelpshiftSdk
    {
        /// <summary>The object the plug-in answers.</summary>
        const string Listener = "[HS (Helpshift)]";
        static HelpshiftSdk instance;
        public static int unreadMessages;
        public List<string> shown = new List<string>();
        bool installed;

        public static HelpshiftSdk getInstance() { return instance ?? (instance = new HelpshiftSdk()); }

        public void install() { installed = true; }
        /// <summary>
        /// This stub drops user details and meta data, while the plug-in passes them to Helpshift.
        /// </summary>
        public void setNameAndEmail(string name, string email) { }
        public void setUserIdentifier(string id) { }
        public void updateMetaData(Dictionary<string, object> meta) { }

        /// <summary>
        /// This stub opens no page and only records a log line.
        /// </summary>
        void Show(string page, Dictionary<string, object> meta)
        {
            if (!installed) return;
            string line = page + (meta == null ? "" : " " + JsonConvert.SerializeObject(meta));
            shown.Add(line);
            Device.Log("helpshift", line);
        }

        public void showFAQs() { Show("FAQs", null); }
        public void showFAQs(Dictionary<string, object> config) { Show("FAQs", config); }
        public void showFAQsWithMeta(Dictionary<string, object> meta) { Show("FAQs", meta); }
        public void showFAQSection(string id) { Show("FAQ section " + id, null); }
        public void showFAQSection(string id, Dictionary<string, object> config) { Show("FAQ section " + id, config); }
        public void showFAQSectionWithMeta(string id, Dictionary<string, object> meta) { Show("FAQ section " + id, meta); }
        public void showSingleFAQ(string id) { Show("FAQ " + id, null); }
        public void showSingleFAQ(string id, Dictionary<string, object> config) { Show("FAQ " + id, config); }
        public void showSingleFAQWithMeta(string id, Dictionary<string, object> meta) { Show("FAQ " + id, meta); }
        public void showConversation() { Show("Conversation", null); }
        public void showConversation(Dictionary<string, object> config) { Show("Conversation", config); }
        public void showConversationWithMeta(Dictionary<string, object> meta) { Show("Conversation", meta); }

        /// <summary>
        /// This stub ignores isAsync and takes the count from unreadMessages rather than from
        /// Helpshift.
        /// </summary>
        public void requestUnreadMessagesCount(bool isAsync)
        {
            Engine.After(0f, () => GameObject.Find(Listener)?.SendMessage("didReceiveUnreadMessagesCount", unreadMessages.ToString()));
        }
    }
}
