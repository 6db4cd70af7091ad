/*
 * Tests a SOAP VAT-check endpoint end to end. Each test seeds a CheckVatService with one
 * registered SK number, opens a WCF channel to the service's Address over BasicHttpBinding, and
 * calls checkVat or checkVatApprox for both the seeded number and an unseeded one. The using
 * blocks dispose the channel factory before the service, so the service stays up for every call.
 */
using System;
using System.ServiceModel;
using CALLAZA.Base.VatService;
using VatServiceStandIn;
using Xunit;

namespace CALLAZA.Base.Tests
{
    public class VatServiceTests
    {
        /// <summary>
        /// The +01:00 offset on RequestDate shows up in the first test's expected requestDate
        /// "2024-01-31+01:00": the date and offset are kept and the time of day is dropped.
        /// </summary>
        static CheckVatService Service()
        {
            return new CheckVatService(new[] { new VatNumber { CountryCode = "SK", Number = "2020123456", Valid = true, Name = "ALFA S.R.O.",
                Address = "HLAVNA 1, 81101 BRATISLAVA", RequestDate = new DateTimeOffset(2024, 1, 31, 0, 0, 0, TimeSpan.FromHours(1)) } });
        }

        [Fact]
        public void CheckVatAnswersRegisteredAndUnknownNumbers()
        {
            using (CheckVatService service = Service())
            using (var factory = new ChannelFactory<checkVatPortType>(new BasicHttpBinding(), new EndpointAddress(service.Address)))
            {
                checkVatPortType vat = factory.CreateChannel();
                checkVatResponse known = vat.checkVat(new checkVatRequest("SK", "2020123456"));
                Assert.True(known.valid);
                Assert.Equal(new[] { "SK", "2020123456", "2024-01-31+01:00", "ALFA S.R.O.", "HLAVNA 1, 81101 BRATISLAVA" },
                    new[] { known.countryCode, known.vatNumber, known.requestDate, known.name, known.address });

                // An unseeded number still gets a normal response rather than a fault, with valid
                // false and the queried number echoed back.
                checkVatResponse unknown = vat.checkVat(new checkVatRequest("SK", "2020999999"));
                Assert.False(unknown.valid);
                Assert.Equal("2020999999", unknown.vatNumber);
            }
        }

        [Fact]
        public void CheckVatApproxMatchesTheGivenTraderData()
        {
            using (CheckVatService service = Service())
            using (var factory = new ChannelFactory<checkVatPortType>(new BasicHttpBinding(), new EndpointAddress(service.Address)))
            {
                checkVatPortType vat = factory.CreateChannel();
                // The name differs from the stored one only in casing and is expected to match
                // Item1, as are the street and postcode. The city Kosice differs from the stored
                // Bratislava and is expected to be Item2. The company type is passed as null, and
                // its match is expected to be null.
                checkVatApproxResponse known = vat.checkVatApprox(new checkVatApproxRequest("SK", "2020123456", "Alfa s.r.o.", null, "Hlavna 1", "81101", "Kosice", "SK", "2020111111"));
                Assert.True(known.valid);
                Assert.Equal("ALFA S.R.O.", known.traderName);
                Assert.Equal(new matchCode?[] { matchCode.Item1, null, matchCode.Item1, matchCode.Item1, matchCode.Item2 },
                    new[] { known.traderNameMatch, known.traderCompanyTypeMatch, known.traderStreetMatch, known.traderPostcodeMatch, known.traderCityMatch });
                Assert.False(string.IsNullOrEmpty(known.requestIdentifier));

                // For an unseeded number, the match fields and requestIdentifier are expected to
                // be null, while the seeded case requires a non-empty identifier.
                checkVatApproxResponse unknown = vat.checkVatApprox(new checkVatApproxRequest("SK", "2020999999", "Alfa s.r.o.", null, null, null, null, null, null));
                Assert.False(unknown.valid);
                Assert.Null(unknown.traderNameMatch);
                Assert.Null(unknown.requestIdentifier);
            }
        }
    }
}
