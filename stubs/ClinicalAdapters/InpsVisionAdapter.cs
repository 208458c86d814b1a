// Stand-in for INPS Vision's adapter (InpsAdapter.InpsVisionAdapter): INPS Vision can't be had, so it answers
// from the patient store that its connection string names (see StoreAdapter).
using ClinicalAdapters;

namespace InpsAdapter
{
    public class InpsVisionAdapter : StoreAdapter
    {
        public InpsVisionAdapter(string connectionString)
            : base("INPS Vision", connectionString)
        {
        }
    }
}
