/*
 * Carries an order's numeric id and its current state as text.
 */
namespace OrderStateMachine {
    public class OrderTicket {
        public int orderId { get; set; }
        public string orderState { get; set; }
    }
}
