/*
 * Holds one inbound and one outbound storage queue for static use, each looked up by a configured
 * name and created if absent. Messages arrive through a handler polled on the inbound queue and
 * leave through the outbound one.
 */
using Microsoft.Samples.ServiceHosting.StorageClient;

namespace OrderStateMachine {
    public static class QueueManager {
        // Define a reference to the QueueStorage service
        private static QueueStorage qSvc = QueueStorage.Create(StorageAccountInfo.GetDefaultQueueStorageAccountFromConfiguration());

        // In addition, we need to create references to our two queues
        private static MessageQueue inboundQueue = CreateOrGetQueue(QueueType.InboundQueue);
        /// <summary>
        /// Static field initializers run in textual order, so qSvc must stay declared above these
        /// queue fields that use it.
        /// </summary>
        private static MessageQueue outboundQueue = CreateOrGetQueue(QueueType.OutboundQueue);


        public static MessageQueue GetInboundQueue() {
            return inboundQueue;
        }

        public static MessageQueue GetOutboundQueue() {
            return outboundQueue;
        }

        public enum QueueType { InboundQueue, OutboundQueue };

        // Check for the presence of the queue; if it doesn't exist, create it.
        private static MessageQueue CreateOrGetQueue(QueueType _qtype) {
            // The configuration key is the enum member's name, e.g. InboundQueue, and the
            // setting's value names the queue.
            var myQueue = qSvc.GetQueue(Microsoft.ServiceHosting.ServiceRuntime.RoleManager.GetConfigurationSetting(_qtype.ToString()));
            if (!myQueue.DoesQueueExist()) myQueue.CreateQueue();

            return myQueue;
        }

        public static void ListenToQueue(MessageReceivedEventHandler msgHandler) {
            inboundQueue.MessageReceived += msgHandler;
            inboundQueue.PollInterval = 1000;
            inboundQueue.StartReceiving();
        }

        /// <summary>
        /// Deletes only from the inbound queue, where messages delivered through ListenToQueue come
        /// from.
        /// </summary>
        public static void DeleteMessage(Message aMessage) {
            inboundQueue.DeleteMessage(aMessage);
        }

        public static void SendMessage(Message aMessage) {
            outboundQueue.PutMessage(aMessage);
        }
    }
}
