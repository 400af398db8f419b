namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    using System;
    using DRAVEVIO.Robotics.Paint.TPU.Controls;

    /// <summary>
    /// Tune pad: + (0) and - (1) change Value by Increment, then OK (2). Value is kept within
    /// Min..Max, so the range is set before the value.
    /// </summary>
    public class TpuTunePad : TpuKeyPad<int>
    {
        private double _value;

        public TpuTunePad() : base(2)
        {
            AddButton("+", 0, 0);
            AddButton("-", 1, 0);
            AddButton("OK", 2, 1);
        }

        public double Min { get; set; }
        public double Max { get; set; }
        public double Increment { get; set; }

        public double Value
        {
            get { return _value; }
            set { _value = Math.Max(Min, Math.Min(Max, value)); Invalidate(); }
        }

        protected override string ValueText
        {
            get { return DRAVEVIO.Robotics.Paint.Convert.Convert.ToString(_value); }
        }

        protected override void Press(PadButton button)
        {
            switch (button.Type)
            {
                case 0:
                    Value += Increment;
                    break;
                case 1:
                    Value -= Increment;
                    break;
            }
        }
    }
}
