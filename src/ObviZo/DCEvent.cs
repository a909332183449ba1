/*
 * Carries an event kind and its description string; the constructor only stores both values, with
 * no validation.
 */
using System;

namespace Pritebex.ObviZo
{
    public class DCEventArgs : EventArgs
    {
        public String description;    /* context */        
        public DCEventType type;      /* event */
        public DCEventArgs(DCEventType type, String description)
        {
            this.type = type;
            this.description = description;
        }
    }
};
