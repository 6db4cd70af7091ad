// Stand-in for the EU checkVat web service (SOAP 1.1 over HTTP), which can't be reached from here.
// It listens on 127.0.0.1 at a free port (Address) and answers checkVat and checkVatApprox from the
// numbers it is given; a number it was not given is answered as not valid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace VatServiceStandIn
{
    /// <summary>A number the service knows, with what it answers for it.</summary>
    public class VatNumber
    {
        public string CountryCode, Number, Name, Address;
        public bool Valid;
        public DateTimeOffset RequestDate;
    }

    public sealed class CheckVatService : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Types = "urn:ec.europa.eu:taxud:vies:services:checkVat:types";
        readonly HttpListener listener = new HttpListener();
        readonly List<VatNumber> numbers;

        public CheckVatService(IEnumerable<VatNumber> numbers)
        {
            this.numbers = numbers.ToList();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The endpoint address a client is pointed at.</summary>
        public string Address { get; }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) when (!listener.IsListening) { return; }
                // Any body element other than checkVatApprox gets a checkVat answer, and no SOAP
                // fault is ever sent. The real service answers some malformed requests with a
                // fault.
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                XElement answer = request.Name == Types + "checkVatApprox" ? CheckVatApprox(request) : CheckVat(request);
                byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", answer)).ToString(SaveOptions.DisableFormatting));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        XElement CheckVat(XElement request)
        {
            VatNumber found = Find(request);
            return new XElement(Types + "checkVatResponse", Head(request, found),
                Field("name", found?.Name ?? "---"), Field("address", found?.Address ?? "---"));
        }

        XElement CheckVatApprox(XElement request)
        {
            VatNumber found = Find(request);
            bool valid = found != null && found.Valid;
            string name = (string)request.Element(Types + "traderName"), requester = (string)request.Element(Types + "requesterVatNumber");
            return new XElement(Types + "checkVatApproxResponse", Head(request, found),
                Field("traderName", found?.Name ?? "---"), Field("traderCompanyType", "---"), Field("traderAddress", found?.Address ?? "---"),
                Match("traderNameMatch", valid, name, given => string.Equals(found.Name, given, StringComparison.OrdinalIgnoreCase)),
                new[] { "Street", "Postcode", "City" }.Select(part => Match("trader" + part + "Match", valid, (string)request.Element(Types + ("trader" + part)),
                    given => found.Address != null && found.Address.IndexOf(given, StringComparison.OrdinalIgnoreCase) >= 0)),
                Field("requestIdentifier", string.IsNullOrEmpty(requester) ? null : Guid.NewGuid().ToString("N").ToUpperInvariant()));
        }

        VatNumber Find(XElement request)
        {
            string country = (string)request.Element(Types + "countryCode"), number = (string)request.Element(Types + "vatNumber");
            return numbers.FirstOrDefault(n => n.CountryCode == country && n.Number == number);
        }

        static object[] Head(XElement request, VatNumber found)
        {
            // A known number answers with its stored RequestDate, not the day of the call as the
            // real service does. Only a number the stub was not given gets the current date.
            DateTimeOffset date = found?.RequestDate ?? DateTimeOffset.Now;
            return new object[] { Field("countryCode", (string)request.Element(Types + "countryCode")), Field("vatNumber", (string)request.Element(Types + "vatNumber")),
                Field("requestDate", date.ToString("yyyy-MM-ddzzz")), Field("valid", found != null && found.Valid) };
        }

        /// <summary>"1" when the given trader field agrees with the registered data, "2" when not; none when it was not given.</summary>
        static XElement Match(string name, bool valid, string given, Func<string, bool> agrees)
        {
            return valid && !string.IsNullOrEmpty(given) ? Field(name, agrees(given) ? "1" : "2") : null;
        }

        static XElement Field(string name, object value)
        {
            return value == null ? null : new XElement(Types + name, value);
        }
    }
}
