namespace Belsavel.Core
{
    /// <summary>
    /// CriteriaLogicalOperatorType is used in CriteriaBase to specify how multiple conditions are combined.
    /// </summary>
    public enum CriteriaLogicalOperatorType
    {
        /// <summary>
        /// AND is 0, so a default value combines conditions with AND.
        /// </summary>
        AND,  //!< All conditions must be met.
        OR    //!< Only one condition must be met.
    }
}
