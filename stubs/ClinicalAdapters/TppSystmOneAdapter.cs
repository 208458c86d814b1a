// Stand-in for TPP SystmOne's adapter (TppAdapter.TppSystmOneAdapter): SystmOne can't be had, so it answers
// from the patient store that its connection string names (see StoreAdapter).
using ClinicalAdapters;

namespace TppAdapter
{
    public class TppSystmOneAdapter : StoreAdapter
    {
        public TppSystmOneAdapter(string connectionString)
            : base("TPP SystmOne", connectionString)
        {
        }
    }
}
