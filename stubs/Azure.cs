// Stand-ins for RoleManager and the StorageClient library, handing each call on to Azure.Storage.Queues.
using Azure.Storage.Queues;
using Microsoft.ServiceHosting.ServiceRuntime;

namespace Microsoft.ServiceHosting.ServiceRuntime {
    public static class RoleManager {
        /// <summary>
        /// Reads AppContext data here, not the role's service configuration, so an unset name gives
        /// null.
        /// </summary>
        public static string GetConfigurationSetting(string name) => (string)AppContext.GetData(name);
    }
}

namespace Microsoft.Samples.ServiceHosting.StorageClient {
    public class StorageAccountInfo {
        internal string connection;
        public static StorageAccountInfo GetDefaultQueueStorageAccountFromConfiguration() => new() { connection = RoleManager.GetConfigurationSetting("QueueStorage") };
    }

    public class QueueStorage {
        private QueueServiceClient client;
        public static QueueStorage Create(StorageAccountInfo account) => new() { client = new(account.connection) };
        public MessageQueue GetQueue(string name) => new() { queue = client.GetQueueClient(name) };
    }

    public class Message(string content) {
        internal string id, popReceipt;
        public string ContentAsString() => content;
    }

    public delegate void MessageReceivedEventHandler(object sender, Message message);

    public class MessageQueue {
        internal QueueClient queue;
        private Timer timer;
        public event MessageReceivedEventHandler MessageReceived;
        public int PollInterval { get; set; }
        public bool DoesQueueExist() => queue.Exists();
        public void CreateQueue() => queue.Create();
        public void PutMessage(Message aMessage) => queue.SendMessage(aMessage.ContentAsString());
        public void DeleteMessage(Message aMessage) => queue.DeleteMessage(aMessage.id, aMessage.popReceipt);

        public void StartReceiving() => timer ??= new(_ => {
            foreach (var m in queue.ReceiveMessages(32).Value)
                MessageReceived?.Invoke(this, new(m.MessageText) { id = m.MessageId, popReceipt = m.PopReceipt });
        }, null, 0, PollInterval);
    }
}
