/*
 * Resolves paths against a fixed reference folder with Path.Combine; a rooted argument comes back
 * as is, since Path.Combine then drops the reference.
 */
using System;
using System.IO;

namespace Enterprise.Common.Utilities
{
    public sealed class PathResolver : IPathResolver
    {
        private readonly String _referencePath;

        public PathResolver(String referencePath)
        {
            _referencePath = referencePath;
        }

        public String Resolve(String path)
        {
            return Path.Combine(_referencePath, path.GetNotNull("path"));
        }
    }
}
