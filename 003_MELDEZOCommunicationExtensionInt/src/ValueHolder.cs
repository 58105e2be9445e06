/*
 * Holds one settable boolean flag and has no behaviour of its own.
 */
namespace MELDEZO.Communication.Extension.InterStoreTransfer.Central
{
    class ValueHolder
    {
        /// <summary>
        /// Starts as false until a caller sets it.
        /// </summary>
        public bool GenerateMatchingTiToSuccess { get; set; }
    }
}
