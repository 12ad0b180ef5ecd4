/*
 * Delegate signatures for part and wire events: clearing connections, part double-clicks, pin
 * value input, reconnection and wire selection.
 */
namespace ElraRex
{
    delegate void eventClearPartConnection();
    delegate void eventMouseDoubleClick(Part sender, System.Windows.Forms.MouseEventArgs e);
    delegate void eventPartPinValueInput(PartPin sender);
    delegate void eventReConnection(Line _l);
    delegate void eventSelectedWire(Line _l);
}
