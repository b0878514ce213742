/*
 * Declares one method that maps a path string to another path string.
 */
using System;

namespace Enterprise.Common.Utilities
{
    public interface IPathResolver
    {
        String Resolve(String path);
    }
}
