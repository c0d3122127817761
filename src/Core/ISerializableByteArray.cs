namespace Belsavel.Core
{
    /// <summary>
    /// Used as an interface for byte[] serialization.
    /// </summary>
    public interface ISerializableByteArray
    {
        /// <summary>
        /// Deserialize should accept the bytes that Serialize produced.
        /// </summary>
        byte[] Serialize();

        void Deserialize(byte[] message);

        string GetSerializationKey();
    }
}
