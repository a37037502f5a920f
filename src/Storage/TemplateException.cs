using System;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// A template file whose signature does not verify or whose content is not a template.
    /// </summary>
    public class TemplateException : Exception
    {
        public TemplateException(string message)
            : base(message)
        {
        }

        public TemplateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
