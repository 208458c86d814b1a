/*
 * Holds a user profile with separate billing and shipping addresses. The two nested address
 * classes have identical fields but are distinct types, so one cannot be assigned to the other's
 * property without copying each field.
 */
namespace InspirePhone.Models
{
    public class AmazonProfile
    {
        public AmazonProfile() {
        }

        public string User_id { get; set; }
        public string Name { get; set; }

        public BillingAddress Billing_address { get; set; }

        public class BillingAddress
        {
            public string Country { get; set; }
            public string Country_code { get; set; }
            public string Street_address { get; set; }
            public string Locality { get; set; }
            public string Postal_code { get; set; }
            public string Region { get; set; }
        }

        public ShippingAddress Shipping_address { get; set; }

        public class ShippingAddress
        {
            public string Country { get; set; }
            public string Country_code { get; set; }
            public string Street_address { get; set; }
            public string Locality { get; set; }
            public string Postal_code { get; set; }
            public string Region { get; set; }
        }

        /// <summary>
        /// This top-level Postal_code is separate from the ones inside each address, so the three
        /// values may differ.
        /// </summary>
        public string Postal_code { get; set; }
        public string Email { get; set; }
    }

}
