/*
 * Holds the contacts for one encoder. The encoder ID is fixed when the object is built and can
 * only be read afterwards. Two name and phone pairs can be set and read freely, and none of them
 * is checked.
 */
namespace AlarmPopUpConfig
{
    class OnePUPrincipal
    {
        private string encoderID;
        private string principal1;
        private string phoneNO1;
        private string principal2;
        private string phoneNO2;
        public string EncoderID
        {
            get
            {
                return encoderID;
            }
        }
        /// <summary>
        /// Because the constructor is internal, only code in this assembly can create these
        /// objects.
        /// </summary>
        internal OnePUPrincipal(string edid)
        {
           
            encoderID = edid;
        }

        public string Principal1
        {
            get { return principal1; }
            set { principal1 = value; }
        }

        public string PhoneNO1
        {
            get { return phoneNO1; }
            set { phoneNO1 = value; }
        }

        public string Principal2
        {
            get { return principal2; }
            set { principal2 = value; }
        }

        public string PhoneNO2
        {
            get { return phoneNO2; }
            set { phoneNO2 = value; }
        }

    }
}
