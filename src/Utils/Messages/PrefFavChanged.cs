/*
 * Message carrying the new value of the favourites-first preference to its listeners.
 */
namespace CallaTro.Utils.Messages
{
    class PrefFavChanged
    {
        public bool favoritesFirst { get; private set; }

        public PrefFavChanged(bool favoritesFirst)
        {
            this.favoritesFirst = favoritesFirst;
        }
    }
}
