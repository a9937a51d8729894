/*
 * A mutable value type holding three public integers, with no validation.
 */
namespace DREVO
{
    public struct TDate
    {
        /// <summary>
        /// A default instance leaves all three at zero.
        /// </summary>
        public int DD, MM, YY;
    }
}
