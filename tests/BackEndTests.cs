/*
 * Runs the back end on a background thread, puts a message with fresh GUID text on the inbound
 * queue, and polls the outbound queue every 100 ms until that same text arrives.
 */
using Microsoft.Samples.ServiceHosting.StorageClient;

namespace OrderStateMachine {
    /// <summary>
    /// Follows a message through the running back end.
    /// </summary>
    [TestClass]
    public class BackEndTests {
        [TestMethod]
        public void PassesInboundMessageToOutbound() {
            // A background thread lets the process end although Main sleeps forever.
            new Thread(Program.Main) { IsBackground = true }.Start();
            var text = Guid.NewGuid().ToString();
            var arrived = new TaskCompletionSource();
            var outbound = QueueManager.GetOutboundQueue();
            outbound.MessageReceived += (sender, message) => {
                // Matching the unique text skips other messages already on the outbound queue.
                if (message.ContentAsString() == text) arrived.TrySetResult();
            };
            outbound.PollInterval = 100;
            outbound.StartReceiving();
            QueueManager.GetInboundQueue().PutMessage(new Message(text));
            // Wait returns false after ten seconds, which fails the test.
            Assert.IsTrue(arrived.Task.Wait(10000));
        }
    }
}
