/*
 * Fetches the user's pending server messages after login and shows them one dialog at a time,
 * reporting each one as processed before showing the next. GetAllMessages restarts a coroutine
 * that waits for a valid access token and then posts to the messages endpoint. ProcessAllMessages
 * fills processMessageList, sorts it and starts ProcessMessageList. ProcessMessageList walks the
 * queue by removing its head in each acknowledgement callback, so the queue is the state shared by
 * all these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// RENNETRA User's Messages
public class RENNETRAUserMessage: SingletonMono<RENNETRAUserMessage>
{
    /// Coroutine to wait get all user messages
    private Coroutine getAllMessage;

    /// Process message list
    private List<MessageItem> processMessageList = new List<MessageItem>();

    /// Get all messages
    public void GetAllMessages()
    {
        // Only the waiting coroutine is stopped; a request already sent still delivers its
        // callback.
        if (this.getAllMessage != null) {
            this.StopCoroutine(this.getAllMessage);
        }

        this.getAllMessage = this.StartCoroutine(this._GetAllMessage());
    }

    /// Coroutine to get all messages
    IEnumerator _GetAllMessage()
    {
        // Wait for logged in
        while (!SingletonMono<RENNETRAUserAuthenticator>.instance.IsAccessTokenValid()) {
            // Polls once per second, with no timeout.
            yield return new WaitForSeconds(1.0f);
        }

        // Request to API server
        SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/user-messages/", null, (BCDXAPIServerErrorCodes code, JSONNode data) =>
        {
            // A response with any other code is dropped without a dialog.
            if (code == BCDXAPIServerErrorCodes.NONE) {
                this.ProcessAllMessages(data);
            }
        });
    }

    /// Process all received messages
    void ProcessAllMessages(JSONNode data)
    {
        JSONArray messages = data.AsArray;
        // A fetch that arrives while earlier messages are still being shown is left out, so no
        // message is shown twice; otherwise the queue is filled anew.
        if (messages != null && this.processMessageList.Count == 0) {

                    Debug.Log(data);
                    for (int i = 0; i < messages.Count; i++) {
                        JSONNode messageData = messages[i];

                        this.processMessageList.Add(new MessageItem
                        {
                            messageType = messageData["type"].AsInt,
                            messageId = messageData["id"].AsInt,
                            message = messageData["message"]
                        });
                    }

                    // Uses MessageItem.CompareTo to move low-balance rebuy messages ahead of the
                    // others.
                    this.processMessageList.Sort();

                    this.ProcessMessageList();
        }
    }

    void ProcessMessageList()
    {
        // An empty queue ends the chain.
        if (this.processMessageList.Count > 0) {
            BCDXGUIMessageDialog.Show((RENNETRADialogResult result) =>
            {
                // Return processed message
                SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/process-user-message/", new Dictionary<string, object>
                {
                    { "message_id", this.processMessageList[0].messageId }
                }, (BCDXAPIServerErrorCodes code, JSONNode data) =>
                {
                    // The head is removed only when the acknowledgement callback fires, whatever
                    // its code, so each next dialog waits for that server round trip.
                    this.processMessageList.RemoveAt(0);

                    this.ProcessMessageList();
                });

                return true;

            }, this.processMessageList[0].message, string.Empty, RENNETRAMessageBoxButtons.OK);
        }
    }

    /// Message Item
    private class MessageItem: System.IComparable<MessageItem>
    {
        public int messageType;
        public string message;
        public int messageId;

        /// <summary>
        /// Equal types compare 0, and a LOW_BALANCE_REBUY item sorts before any other type, while
        /// two different non-rebuy types also compare 0. For example, types 3 and 5 give 0, rebuy
        /// against 5 gives -1 and 5 against rebuy gives 1.
        /// </summary>
        public int CompareTo(MessageItem other)
        {
            if (this.messageType == other.messageType) {
                return 0;
            }
            else if (this.messageType == (int) BCDXAPIMessageType.LOW_BALANCE_REBUY) {
                return -1;
            }
            else {
                return other.messageType == (int) BCDXAPIMessageType.LOW_BALANCE_REBUY ? 1 : 0;
            }
        }
    }
}
