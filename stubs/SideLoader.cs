// Stand-in for SideLoader, the pack loader: the event it raises once its packs are loaded.
using System;

namespace SideLoader
{
    public static class SL
    {
        public static event Action OnPacksLoaded;

        // The host calls this once the packs that define custom items are loaded.
        public static void PacksLoaded() => OnPacksLoaded?.Invoke();
    }
}
