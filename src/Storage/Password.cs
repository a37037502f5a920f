using System;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// The contents of Password.xml, written with XmlSerializer.
    /// </summary>
    public class Password
    {
        public string Key { get; set; }

        public string SecretQuestion { get; set; }

        public string SecretAnswer { get; set; }
    }
}
