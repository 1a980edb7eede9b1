namespace CylaNor.SDK.Windows.Forms
{
    public enum RotationType_e
    {
        /// <summary>
        /// The values are signs, +1 and -1, so multiplying an angle step by them flips the
        /// direction.
        /// </summary>
        Clockwise = 1,        // Sens horaire.
        CounterClockwise = -1 // Sens anti-horaire.
    }
}
