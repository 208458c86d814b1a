// Stand-in for the Vision REST API adapter (VisionRestApiAdapter.VisionAdapter): the Vision API can't be had,
// so it answers from the patient store that its connection string names (see StoreAdapter).
using ClinicalAdapters;

namespace VisionRestApiAdapter
{
    public class VisionAdapter : StoreAdapter
    {
        public VisionAdapter(string connectionString)
            : base("Vision API", connectionString)
        {
        }
    }
}
