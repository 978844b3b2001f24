/*
 * Attaches incident text to an enum field; ToString returns that text, which
 * IOLinkInterfaceExtension.GetIncident reads back through reflection.
 */
using System;

namespace Jalvirio.WATSON
{
    [AttributeUsage(AttributeTargets.Field)]
    internal class IncidentAttribute : Attribute
    {
        private readonly string _incident;

        public IncidentAttribute(string incident)
        {
            _incident = incident;
        }

        public override string ToString()
        {
            return _incident;
        }
    }
}
