/*
 * Serializable abstract root type from which all packet classes derive.
 */
using System;

namespace Common
{
    [Serializable]
    public abstract class IData
    {
    }
}
