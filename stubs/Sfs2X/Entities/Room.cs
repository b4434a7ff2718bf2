// Stand-in for the SmartFox client (Sfs2X): a room (lobby or game).
namespace Sfs2X.Entities
{
    public class Room
    {
        public Room(int id, string name, bool isGame)
        {
            Id = id;
            Name = name;
            IsGame = isGame;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public bool IsGame { get; private set; }

        public override string ToString() { return "[Room: " + Name + ", Id: " + Id + ", IsGame: " + IsGame + "]"; }
    }
}
