namespace OrderStateMachine {
    /// <summary>
    /// Starts the back end: each inbound message is printed, sent to the outbound queue and deleted.
    /// </summary>
    public static class Program {
        public static void Main() {
            QueueManager.ListenToQueue((sender, message) => {
                Console.WriteLine(message.ContentAsString());
                QueueManager.SendMessage(message);
                QueueManager.DeleteMessage(message);
            });
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
