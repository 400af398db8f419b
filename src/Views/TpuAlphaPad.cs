namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    using DRAVEVIO.Robotics.Paint.TPU.Controls;

    /// <summary>
    /// Alpha pad of the text entry: the characters A-Z and 0-9 (type codes 0 to 35), then OK
    /// (36). Enter on a character appends it to Value.
    /// </summary>
    public class TpuAlphaPad : TpuKeyPad<int>
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private const int OkButtonType = 36;
        private string _value;

        public TpuAlphaPad() : base(7)
        {
            for (int i = 0; i < Characters.Length; i++)
            {
                AddButton(Characters.Substring(i, 1), i, i < 26 ? 0 : 1);
            }
            AddButton("OK", OkButtonType, 2);
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        protected override string ValueText
        {
            get { return _value; }
        }

        protected override void Press(PadButton button)
        {
            if (button.Type < OkButtonType)
            {
                Value += Characters[button.Type];
            }
        }
    }
}
