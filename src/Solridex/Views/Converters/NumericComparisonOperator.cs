namespace Solridex.Views.Converters
{
    /// <summary>
    /// Defines the operators available when using numerical comparison for
    /// <see cref="NumericComparisonConverter"/>.
    /// </summary>
    public enum NumericComparisonOperator
    {
        Equal,
        NotEqual,
        Greater,
        GreaterOrEqual,
        Lower,
        LowerOrEqual
    }
}
