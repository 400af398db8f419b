/*
 * Defines a button item that carries display text and an identifier, and an event-args type that
 * wraps one such item through the generic EventArgs base.
 */
using DRAVEVIO.Robotics.Paint.TPU;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO
{
   
    public class ButtonEventArgs :  DRAVEVIO.Robotics.Paint.TPU.EventArgs<ButtonItem>
    {
        public ButtonEventArgs(ButtonItem buttonItem) : base(buttonItem)
        { 
        }
    }

    
    public class ButtonItem
    {
        public ButtonItem(string text, string id)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; set; }
        public string Text { get; set; }
    }
}
