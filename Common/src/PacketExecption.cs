/*
 * Exception carrying only a message, thrown by SetPackType for unregistered packet classes.
 */
using System;

namespace Common
{
    public class PacketExecption : Exception
    {
        public PacketExecption(string text) : base(text)
        {

        }
    }
}
