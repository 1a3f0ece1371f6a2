using System;

namespace ModuleHandles
{
    public static class MetadataResolver
    {
        // The type that a TypeDef token names in the program's own module.
        public static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return typeof(MetadataResolver).Module.ResolveType(token).TypeHandle;
        }
    }
}
