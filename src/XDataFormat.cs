namespace DataPlotter
{
    /// <summary>
    /// How the X value of a row is read: a number, a timestamp, or the count of rows read.
    /// </summary>
    public enum XDataFormat
    {
        Numeric,
        Timestamp,
        AutoNumbered
    }
}
