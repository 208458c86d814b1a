using System;
using System.Collections.Specialized;
using ClinicalSystemWrapper;
using Common;
using Moq;
using Xunit;

namespace PyrusConnectEdge.Tests
{
    // ClinicalSystem: request urls routed onto the adapter's members, and the adapter cache
    public class ClinicalSystemTests
    {
        private readonly Mock<IClinicalSystemAdapter> _adapter = new Mock<IClinicalSystemAdapter>();
        private readonly ClinicalSystem _system;
        private readonly NameValueCollection _headers = new NameValueCollection();

        public ClinicalSystemTests()
        {
            _adapter.Setup(a => a.GetMetadata()).Returns("{\"software\":{\"name\":\"EMIS Web\",\"version\":\"7.2\"}}");
            _adapter.Setup(a => a.GetCurrentSession()).Returns("session");
            _adapter.Setup(a => a.GetPatient(It.IsAny<string>())).Returns<string>(id => "patient " + id);
            _adapter.Setup(a => a.GetPatientRecord(It.IsAny<string>())).Returns<string>(id => "record " + id);
            _adapter.Setup(a => a.PatientSearch(It.IsAny<string>())).Returns<string>(q => "patients " + q);
            _adapter.Setup(a => a.GetOrganization(It.IsAny<string>())).Returns<string>(q => "organizations " + q);
            _adapter.Setup(a => a.GetUser(It.IsAny<string>())).Returns<string>(q => "users " + q);
            _adapter.Setup(a => a.CreatePatient(It.IsAny<string>())).Returns<string>(data => "created " + data);
            _system = new ClinicalSystem(_adapter.Object);
        }

        [Fact]
        public void Urls_route_onto_the_adapter_members()
        {
            Assert.Equal("EMIS Web", _system.Name);
            Assert.Equal("7.2", _system.Version);
            Assert.Equal("session", _system.Get("Session", _headers));
            Assert.Equal("patient 7", _system.Get("/patient/7/", _headers));
            Assert.Equal("record 7", _system.Get("Patient/7/$everything", _headers));
            Assert.Equal("patients family=smith&given=a", _system.Get("Patient?family=smith&given=a", _headers));
            Assert.Equal("patients ", _system.Get("Patient?", _headers));
            Assert.Equal("organizations name=hill", _system.Get("Organization?name=hill", _headers));
            Assert.Equal("users role=GP", _system.Get("Practitioner?role=GP", _headers));

            Assert.Equal("created {}", _system.Post("Patient", "{}", _headers));
            _system.Put("Patient/7", "{\"given\":\"Meg\"}", _headers);
            _adapter.Verify(a => a.UpdatePatient("7", "{\"given\":\"Meg\"}"));
            _system.Delete("Patient/7", _headers);
            _adapter.Verify(a => a.DeletePatient("7"));
        }

        [Fact]
        public void Urls_without_a_route_are_refused()
        {
            Assert.Throws<ArgumentException>(() => _system.Get("Appointment/1", _headers));
            Assert.Throws<ArgumentException>(() => _system.Get("Patient/7/history", _headers));
            Assert.Throws<ArgumentException>(() => _system.Post("Patient/7", "{}", _headers));
            Assert.Throws<ArgumentException>(() => _system.Put("Patient", "{}", _headers));
            Assert.Throws<ArgumentException>(() => _system.Delete("Organization/1", _headers));
        }

        [Fact]
        public void Cache_serves_repeated_reads_until_a_write_only_while_enabled()
        {
            StringCache.Enabled = true;
            try
            {
                _system.Get("Patient/1", _headers);
                _system.Get("Patient/1", _headers);
                _adapter.Verify(a => a.GetPatient("1"), Times.Once());
                _system.Put("Patient/1", "{}", _headers);
                _system.Get("Patient/1", _headers);
                _adapter.Verify(a => a.GetPatient("1"), Times.Exactly(2));

                // A write while a read is under way: what the read brings back is not kept
                _adapter.Setup(a => a.GetPatient("2")).Returns(() =>
                {
                    _system.Put("Patient/2", "{}", _headers);
                    return "patient 2";
                });
                _system.Get("Patient/2", _headers);
                _system.Get("Patient/2", _headers);
                _adapter.Verify(a => a.GetPatient("2"), Times.Exactly(2));
            }
            finally
            {
                StringCache.Enabled = false;
            }
            _system.Get("Patient/1", _headers);
            _system.Get("Patient/1", _headers);
            _adapter.Verify(a => a.GetPatient("1"), Times.Exactly(4));
        }
    }
}
