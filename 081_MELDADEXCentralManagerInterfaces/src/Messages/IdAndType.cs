/*
 * An immutable pair of integer ID and type, both set once in the constructor.
 */
namespace MELDADEX.Central.Manager.Interfaces.Messages
{
    public class IdAndType
    {
        public IdAndType(int id, int type)
        {
            Id = id;
            Type = type;
        }

        public int Id { get; }
        public int Type { get; }
    }
}
