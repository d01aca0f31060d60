/*
 * Event data with no fields; handlers learn nothing from it beyond its type.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class ChegouNackSeniorEventArgs : System.EventArgs
    {

    }
}
