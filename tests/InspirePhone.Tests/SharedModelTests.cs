using InspireShared.dto;
using Xunit;

namespace InspirePhone.Tests
{
    public class SharedModelTests
    {
        // The primary phone is the home number, else the cell number, else the work number, whatever order they come in.
        [Fact]
        public void RegistrationPrimaryPhoneKeepsHomeBeforeCellBeforeWork()
        {
            var homeAndWork = new RegistrationDto { PhoneHome = "555-0100", PhoneWork = "555-0300" };
            Assert.Equal(("555-0100", 1), (homeAndWork.PhoneNumber, homeAndWork.PhoneTypeID));

            var cellAndWork = new RegistrationDto { PhoneCell = "555-0200", PhoneWork = "555-0300" };
            Assert.Equal(("555-0200", 2), (cellAndWork.PhoneNumber, cellAndWork.PhoneTypeID));
        }
    }
}
