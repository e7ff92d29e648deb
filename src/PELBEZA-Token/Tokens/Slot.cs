/*
 * Wraps one PKCS#11 slot of a token, optionally paired with a second slot that Tokens attaches,
 * and offers public key listing, hardware info, certificate lookup, login and key deletion on it.
 * Each read opens its own short read-only session. Login keeps read-write sessions in Session and
 * SecondarySession, and DeleteObjects uses those, so DeleteObjects needs a prior Login. Close must
 * run before sessions are replaced, which is why Login calls it first. The nested Object fetches a
 * chosen list of attribute values when it is built, so callers index Attributes in the order they
 * asked for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI.Factories;
using Org.BouncyCastle.X509;

namespace SK_Token.Models
{
    public class Slot
    {
        /// <summary>
        /// These values lie in the PKCS#11 vendor-defined range (0x80000000 and up), so they are
        /// passed as raw ulong values rather than through the CKA and CKH enums.
        /// </summary>
        const ulong ETCKH_TOKEN_OBJECT = 0x80005002;
        const ulong ETCKA_PRODUCT_NAME = 0x80001101;
        const ulong ETCKA_MODEL = 0x80001102;
        const ulong ETCKA_RETRY_USER = 0x80001110;
        const ulong ETCKA_RETRY_USER_MAX = 0x80001111;
        const ulong ETCKA_RETRY_SO = 0x80001112;
        const ulong ETCKA_RETRY_SO_MAX = 0x80001113;

        /// <summary>
        /// Taken from the main slot's factories, and used to build every search template in this
        /// class.
        /// </summary>
        readonly IObjectAttributeFactory Factory;

        public ISlot MainPkcs11Slot { get; }
        public ISlot SecondaryPkcs11Slot { get; set; }
        /// <summary>
        /// Used for all reads and for Session: the secondary slot when one is attached, otherwise
        /// the main one.
        /// </summary>
        public ISlot Pkcs11Slot => SecondaryPkcs11Slot ?? MainPkcs11Slot;
        public ISession Session { get; set; }
        public ISession SecondarySession { get; set; }

        public Tokens.Type TokenType { get; set; }

        public string Label
        {
            get
            {
                // Joins the slot description and the token label with " : ", and appends " (CC)"
                // only when a secondary slot is attached.
                var label = Pkcs11Slot.GetSlotInfo().SlotDescription + " : " + Pkcs11Slot.GetTokenInfo().Label;
                if (SecondaryPkcs11Slot != null) label = label + " (CC)";
                return label;
            }
        }

        public List<Slot.Object> PublicKeys
        {
            get
            {
                using (var session = Pkcs11Slot.OpenSession(SessionType.ReadOnly))
                {
                    var ret = new List<Slot.Object>();
                    // Only RSA public keys match this template; public keys of any other type are
                    // not listed.
                    foreach (var obj in session.FindAllObjects(new List<IObjectAttribute>{
                            Factory.Create(CKA.CKA_CLASS, CKO.CKO_PUBLIC_KEY), //  검증 키
                            Factory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA)})) //  검증 키 : RSA
                    {
                        // Attributes come back as [0] ID, [1] LABEL, [2] MODULUS, [3]
                        // PUBLIC_EXPONENT.
                        ret.Add(new Slot.Object(obj, session, new CKA[] {
                            CKA.CKA_MODULUS, CKA.CKA_PUBLIC_EXPONENT }));
                    }
                    return ret;
                }
            }
        }

        public Slot.Object Hardware
        {
            get
            {
                using (var session = Pkcs11Slot.OpenSession(SessionType.ReadOnly))
                {
                    var objs = session.FindAllObjects(new List<IObjectAttribute>
                    {
                        //  ETCKH_TOKEN_OBJECT
                        Factory.Create(CKA.CKA_CLASS, CKO.CKO_HW_FEATURE),
                        Factory.Create(CKA.CKA_HW_FEATURE_TYPE, ETCKH_TOKEN_OBJECT),
                    });

                    // Returns on the first match and ignores any others, or returns null when none
                    // match. It uses the ulong constructor, so Id and CKALabel stay null and
                    // Attributes follow exactly the six listed types.
                    foreach (var o in objs)
                        return new Object(o, session, new ulong[] {
                            ETCKA_PRODUCT_NAME, ETCKA_MODEL, ETCKA_RETRY_USER, ETCKA_RETRY_SO, ETCKA_RETRY_USER_MAX, ETCKA_RETRY_SO_MAX
                        });
                }

                return null;
            }
        }

        public Slot(Tokens.Type tokenType, ISlot slot)
        {
            TokenType = tokenType;
            MainPkcs11Slot = slot;
            Factory = slot.Factories.ObjectAttributeFactory;
        }

        public void Login(string pin)
        {
            try
            {
                // Logs out of and disposes any earlier sessions before new ones are opened.
                Close();

                // Opens on Pkcs11Slot, which is the secondary slot when paired; SecondarySession
                // then opens on the main slot, and both log in with the same PIN.
                Session = Pkcs11Slot.OpenSession(SessionType.ReadWrite);
                Session.Login(CKU.CKU_USER, pin);

                // An unpaired slot needs only the one session.
                if (SecondaryPkcs11Slot == null) return;

                SecondarySession = MainPkcs11Slot.OpenSession(SessionType.ReadWrite);
                SecondarySession.Login(CKU.CKU_USER, pin);

            }
            catch (Exception)
            {
                // Any failure, such as a rejected PIN on the second login, logs out of and drops
                // whatever session was opened before the exception is rethrown, so no
                // half-logged-in state is left.
                Close();
                throw;
            }
        }

        public void Close()
        {
            try
            {
                // Each session is logged out before it is disposed; the null-conditional calls
                // make this a no-op when no session exists.
                Session?.Logout();
                Session?.Dispose();
                SecondarySession?.Logout();
                SecondarySession?.Dispose();
            }
            catch (Pkcs11Exception ex)
            {
                // Logging out of a session that never logged in reports CKR_USER_NOT_LOGGED_IN,
                // and only that code is swallowed.
                if (ex.RV != CKR.CKR_USER_NOT_LOGGED_IN)
                    throw;
            }

            // Clearing both fields lets a later Login or Close start from a clean state.
            Session = null;
            SecondarySession = null;
        }

        public string FetchCertificateSubject(Slot.Object key)
        {
            using (var session = Pkcs11Slot.OpenSession(SessionType.ReadOnly))
            {
                var certObj = session.FindAllObjects(new List<IObjectAttribute>() {
                    Factory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                    Factory.Create(CKA.CKA_ID, key.Id)
                });
                // Returns null when zero or several certificates share the key's ID, rather than
                // picking one.
                if (certObj.Count != 1) return null;

                var cert = new Slot.Object(certObj[0], session, CKA.CKA_VALUE);
                var parser = new X509CertificateParser();
                // Index 2 is CKA_VALUE, after the ID and LABEL that Object always prepends. The
                // certificate bytes are parsed with BouncyCastle, and the subject DN is returned
                // as text.
                return parser.ReadCertificate(cert.Attributes[2].GetValueAsByteArray()).SubjectDN.ToString();
            }
        }

        public void DeleteObjects(Slot.Object key)
        {
            // Requires the logged-in Session from Login; this destroys the passed key handle
            // itself first.
            Session.DestroyObject(key.Handle);

            var priList = Session.FindAllObjects(new List<IObjectAttribute>()
            {
                Factory.Create( CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY),
                Factory.Create( CKA.CKA_ID, key.Id)
            });
            // The private key with the same ID is removed only when exactly one matches; otherwise
            // none is deleted.
            if (priList.Count == 1) Session.DestroyObject(priList[0]);

            var certList = Session.FindAllObjects(new List<IObjectAttribute>()
            {
                Factory.Create( CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                Factory.Create( CKA.CKA_ID, key.Id)
            });
            // Every certificate carrying the same ID is removed.
            foreach (var cert in certList)
            {
                Session.DestroyObject(cert);
            }
        }


        /// <summary>
        /// Holds an object handle together with the attribute values read for it at construction
        /// time.
        /// </summary>
        public class Object
        {
            public IObjectHandle Handle { get; }
            public List<IObjectAttribute> Attributes { get; }

            public byte[] Id { get; }
            public string CKALabel { get; }
            public string Label
            {
                get
                {
                    // Reads the hex text of Id as a decimal number: Id {0x01, 0x02} gives "0102",
                    // which parses as 102. Hex containing A-F, a null Id or a number too large
                    // makes TryParse fail, and pid stays 0.
                    ulong.TryParse(Utils.ToHexString(Id), out ulong pid);
                    return pid.ToString() + " " + CKALabel;
                }
            }

            public Object(IObjectHandle handle, ISession session, params CKA[] attributes)
            {
                this.Handle = handle;
                // ID and LABEL always come first, so Id and CKALabel read indexes 0 and 1, and the
                // caller's attributes start at index 2.
                List<CKA> att = new List<CKA>() { CKA.CKA_ID, CKA.CKA_LABEL };
                att.AddRange(attributes);
                Attributes = session.GetAttributeValue(handle, att);

                Id = Attributes[0].GetValueAsByteArray();
                CKALabel = Attributes[1].GetValueAsString();
            }

            /// <summary>
            /// Takes raw ulong attribute types with nothing prepended; Id and CKALabel stay null,
            /// so Label yields "0 " followed by nothing.
            /// </summary>
            public Object(IObjectHandle handle, ISession session, params ulong[] attributes)
            {
                this.Handle = handle;
                Attributes = session.GetAttributeValue(handle, attributes.ToList());
            }
        }
    }
}
