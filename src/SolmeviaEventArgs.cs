/*
 * Event argument that carries a single text message to subscribers.
 */
using System;

namespace FirmwareUpgrade
{
    public class SolmeviaEventArgs : EventArgs
    {
        public string Message { get; }
        public SolmeviaEventArgs(string message)
        { Message = message; }
    }
}
