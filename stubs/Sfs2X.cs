// Stand-in for the SmartFoxServer client library (Sfs2X): the client with the logged-in user and
// that user's variables, as the server sets them. No connection is made and no server is written.
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;

namespace Sfs2X
{
    public class SmartFox
    {
        /// <summary>
        /// The logged-in user.
        /// </summary>
        public User MySelf { get; set; }
    }
}

namespace Sfs2X.Entities
{
    public class User
    {
        private readonly Dictionary<string, Variable> variables = new Dictionary<string, Variable>();

        /// <summary>
        /// Null when the user has no such variable.
        /// </summary>
        public Variable GetVariable(string name)
        {
            Variable variable;
            variables.TryGetValue(name, out variable);
            return variable;
        }

        public void SetVariable(Variable variable)
        {
            variables[variable.Name] = variable;
        }
    }
}

namespace Sfs2X.Entities.Variables
{
    public class Variable
    {
        private readonly object value;

        public Variable(string name, object value)
        {
            Name = name;
            this.value = value;
        }

        public string Name { get; private set; }

        public int GetIntValue()
        {
            return (int)value;
        }
    }
}
