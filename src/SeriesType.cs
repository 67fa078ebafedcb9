namespace DataPlotter
{
    /// <summary>
    /// How a series is drawn: a line, or gated points.
    /// </summary>
    public enum SeriesType
    {
        Trace,
        Points
    }
}
