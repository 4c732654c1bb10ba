namespace SydaTia.Game
{
    /// <summary>
    /// An int field type of the table rows; converts to and from int.
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public EInt(int value)
        {
            m_Value = value;
        }

        public static implicit operator EInt(int value)
        {
            return new EInt(value);
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }
    }
}
