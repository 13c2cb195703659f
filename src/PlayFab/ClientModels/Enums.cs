namespace PlayFab.ClientModels
{
    /// <summary>
    /// Possible American English continent names as defined by http://en.wikipedia.org/wiki/List_of_continents .
    /// </summary>
    public enum ContinentCode
    {
        /// <summary>
        /// Two-letter codes with implicit values running AF 0 through SA 6 in declaration order, so
        /// inserting a member in the middle shifts every later value.
        /// </summary>
        AF,
        AN,
        /// <summary>
        /// Armenia, Azerbaijan, Bangladesh, Bhutan, Brunei, Burma (Myanmar), Cambodia, China, Cyprus*, East Timor (Timor Timur), Egypt*, Georgia*, Guam*, India, Indonesia, Iran, Iraq*, Islas Marianas del Norte, Israel, Japan, Jordan, Kazakhstan*, Korea-North (North Korea), Korea-South (South Korea), Kuwait, Kyrgyzstan, Laos, Lebanon, Malaysia, Maldives, Mongolia, Nepal, Northern Marianas*, Oman, Pakistan, Palau*, Philippines, Russia*, Saudi Arabia, Singapore, Sri Lanka, Syria, Taiwan, Tajikistan, Thailand, Turkey*, Turkmenistan, United Arab Emirates (UAE), Uzbekistan, Vietnam, Yemen
        /// </summary>
        AS,
        /// <summary>
        /// Armenia*, Austria, Azerbaijan*, Belarus, Belgium, Bulgaria, Croatia, Cyprus*, Czech Republic, Denmark, Estonia, Faroes (Faroe Islands), Finland, France, Georgia*, Germany, Greece, Hungary, Iceland, Ireland, Italy, Kazakhstan*, Latvia, Lithuania, Luxembourg, Macedonia, Malta, Moldova, Monaco, Netherlands, Norway, Poland, Portugal, Romania, Russia*, San Marino, Serbia, Slovakia, Slovenia, Spain, Sweden, Switzerland, Turkey*, Ukraine, United Kingdom (UK), Vatican City
        /// </summary>
        EU,
        /// <summary>
        /// Antigua and Barbuda, Bahamas, Barbados, Belize, British Virgin Islands, Canada, Cayman Islands, Costa Rica, Cuba, Dominica, Dominican Republic, El Salvado, Greenland, Grenada, Guatemala, Haiti, Honduras, Jamaica, Mexico, Montserrat, Nicaragua, Panama, Puerto Rico, Saint Kitts and Nevis, Saint Lucia, Saint Vincent and the Grenadines, Trinidad and Tobago, Turks and Caicos, United States of America (USA), Virgin Islands-US
        /// </summary>
        NA,
        OC,
        /// <summary>
        /// Adding a member after SA keeps all existing values unchanged.
        /// </summary>
        SA
    }

    /// <summary>
    /// Selects which revision of the CloudScript is run.
    /// </summary>
    public enum CloudScriptRevisionOption
    {
        /// <summary>
        /// Live is 0, so a default-initialized field of this type selects Live unless set
        /// explicitly.
        /// </summary>
        Live, //!< Use the currently published revision of the CloudScript
        Latest, //!< Use the lastest saved revision of the CloudScript
        Specific, //!< Use the CloudScript revision specified in the CloudScriptVersion setting
    }
}
