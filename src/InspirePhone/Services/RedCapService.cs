/*
 * Implements IRedCapService with only an empty constructor and no members of its own.
 */
using InspirePhone.Interfaces;
using InspireShared.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InspirePhone.Services
{
    public class RedCapService : IRedCapService
    {
        public RedCapService()
        {
        }
    }

}
