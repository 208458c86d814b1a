using TorsaVo.ServiceReference;

namespace TorsaVo
{
    public static class MigRequestHeader
    {
        public static RequestHeader CreateRequestHeader(MigUser user)
        {
            if (user == null)
                return null;

            return new RequestHeader
            {
                ServiceId = user.ServiceContextId
            };
        }
    }
}
