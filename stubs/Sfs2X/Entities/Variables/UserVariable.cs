// Stand-in for the SmartFox client (Sfs2X): user variables.
namespace Sfs2X.Entities.Variables
{
    public interface UserVariable
    {
        string Name { get; }

        /// <summary>The value as a string (null if null); InvalidCastException if it is not a string.</summary>
        string GetStringValue();
    }

    public class SFSUserVariable : UserVariable
    {
        public SFSUserVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }

        public string GetStringValue() { return (string)Value; }

        public override string ToString() { return "[UserVar: " + Name + ", Value: " + Value + "]"; }
    }
}
