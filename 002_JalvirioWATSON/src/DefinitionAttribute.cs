/*
 * Attaches definition text to an enum field; ToString returns that text, which the
 * IOLinkInterfaceExtension GetDefinition methods read through reflection.
 */
using System;

namespace Jalvirio.WATSON
{
    [AttributeUsage(AttributeTargets.Field)]
    internal class DefinitionAttribute : Attribute
    {
        private readonly string _definition;

        public DefinitionAttribute(string definition)
        {
            _definition = definition;
        }

        public override string ToString()
        {
            return _definition;
        }
    }
}
