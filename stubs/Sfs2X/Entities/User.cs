// Stand-in for the SmartFox client (Sfs2X): a user with user variables.
using System.Collections.Generic;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public class User
    {
        private readonly List<UserVariable> variables = new List<UserVariable>();

        public User(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }

        /// <summary>True for the client's own user. Setting SmartFox.MySelf sets it.</summary>
        public bool IsItMe { get; set; }

        /// <summary>A copy of the variables, in the order they were first set.</summary>
        public List<UserVariable> GetVariables() { return new List<UserVariable>(variables); }

        /// <summary>Adds the variable, or replaces the one with the same name.</summary>
        public void SetVariable(UserVariable variable)
        {
            for (int i = 0; i < variables.Count; i++)
            {
                if (variables[i].Name == variable.Name)
                {
                    variables[i] = variable;
                    return;
                }
            }
            variables.Add(variable);
        }

        public override string ToString() { return "[User: " + Name + ", Id: " + Id + ", isMe: " + IsItMe + "]"; }
    }
}
