/*
 * Groups one ValidationItem for each of four fields, RFID, NLISID, PIC and NVD, behind read-write
 * properties, and is marked serializable.
 */
using System;
using System.Xml.Serialization;

namespace NLISConnect
{
    [Serializable()]

    public class ValidationProfile
    {

        ValidationItem rfid;
        ValidationItem nlisid;
        ValidationItem pic;
        ValidationItem nvd;

        public ValidationItem RFID
        {
            get
            {
                return this.rfid;
            }
            set
            {
                this.rfid=value;
            }

        }
        public ValidationItem NLISID
        {
            get
            {
                return this.nlisid;
            }
            set
            {
                this.nlisid=value;
            }

        }

        public ValidationItem PIC
        {
            get
            {
                return this.pic;
            }
            set
            {
                this.pic=value;
            }

        }
        public ValidationItem NVD
        {
            get
            {
                return this.nvd;
            }
            set
            {
                this.nvd=value;
            }

        }
        /// <summary>
        /// Every slot starts with a default item, with length and contents set to Error and blank
        /// to Ignore, so a new profile holds no null items until a setter stores one.
        /// </summary>
        public ValidationProfile()
        {
            this.rfid=new ValidationItem();
            this.nlisid=new ValidationItem();
            this.pic=new ValidationItem();
            this.nvd=new ValidationItem();
        }

    }
}
