/*
 * The signed-in user's settings, saved as JSON by CmmFunction.writeSetting. Domain is not saved:
 * unless code sets it, it is the app's configured CmmVariable.M_Domain.
 */
using System;
using Newtonsoft.Json;

namespace Alnefen.Class
{
    public class ConfigVariable
    {
        /// <summary>
        /// Backing field for Domain; it is not saved with the rest of the settings.
        /// </summary>
        private string m_Domain;

        public ConfigVariable()
        {
            // These defaults also apply when readSetting finds no file or only null JSON. An empty
            // Subsite makes ProviderAppLang use the domain alone.
            Subsite = "";
            // "VN" selects Vietnamese text in AdapterHelper.Lang and calculatorPeriodic, and it is
            // the key getTitle looks up.
            LangCode = "VN";
            DataLimitDay = 1000;
        }

        [JsonIgnore]
        public string Domain
        {
            // An empty or null value falls back to M_Domain, so assigning "" restores the
            // configured domain.
            get { return string.IsNullOrEmpty(m_Domain) ? CmmVariable.M_Domain : m_Domain; }
            set { m_Domain = value; }
        }
        public string Subsite { get; set; }
        public string LangCode { get; set; }
        public int DataLimitDay { get; set; }
        public string AppConfigVersion { get; set; }
        public string DeviceInfo { get; set; }

        public string UserId { get; set; }
        public string Mobile { get; set; }
        public string OTP { get; set; }
        public string PinCode { get; set; }
        public int Status { get; set; }
        public string DisplayName { get; set; }
        public string Title { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string IdentityNum { get; set; }
        public DateTime? Birthday { get; set; }
        public string Birthplace { get; set; }
        public bool Gender { get; set; }
        public string Tel { get; set; }
        public string RefernceCode { get; set; }
        public string MyRefernceCode { get; set; }
        public string Point { get; set; }
        public string CusGrade { get; set; }
        public long Money { get; set; }
        public long MoneyPromotion { get; set; }
        public float AdLat { get; set; }
        public float AdLong { get; set; }
    }
}
