/*
 * Message carrying the new value of the alphabetical-sort preference to its listeners.
 */
namespace CallaTro.Utils.Messages
{
    class PrefSortChanged
    {
        public bool sortAlphabetically { get; private set; }

        public PrefSortChanged(bool sortAlphabetically)
        {
            this.sortAlphabetically = sortAlphabetically;
        }
    }
}
