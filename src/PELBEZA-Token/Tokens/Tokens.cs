/*
 * Loads a PKCS#11 library stored as an embedded resource, picked by a Type subclass, and builds
 * one Slot for each slot reporting a token present. The library file is first written to the temp
 * directory because the library is loaded from a path. Slots whose description contains "(Digital
 * Signature Pin)" are not kept on their own; instead they are attached as SecondaryPkcs11Slot of
 * the matching main slot. The Type classes carry only the resource name and the CC and FIPS flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI.Factories;

namespace SK_Token.Models
{
    public class Tokens
    {
        /// <summary>
        /// Kept for the object's lifetime because the Slot objects work through this library.
        /// </summary>
        readonly IPkcs11Library p11;

        public List<Slot> Slots { get; } = new List<Slot>();

        public Tokens(Type type)
        {
            //  Could not use in-memory PKCS11 library,
            //  due to 'WinSCard.dll' must loaded from disk.
            //  'WinSCard.dll' : SCard***
            LoadDLL("IDPrimeTokenEngine.dll");
            var library = LoadDLL(type.Resource);

            var factories = new Pkcs11InteropFactories();

            // MultiThreaded lets the library be called from more than one thread.
            p11 = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, library, AppType.MultiThreaded);

            //  iTrust는 PIN2를 별도의 슬롯으로 구분하고 있음.
            var slots = p11.GetSlotList(SlotsType.WithTokenPresent);
            // The first pass keeps only main slots, so the second pass has every candidate parent
            // to match against.
            foreach (var slot in slots)
            {
                var label = slot.GetSlotInfo().SlotDescription;
                if (!label.Contains("(Digital Signature Pin)"))
                    Slots.Add(new Slot(type, slot));
            }
            //  PIN2를 별도의 슬롯으로 구분한 데이터를 하나로 합침.
            foreach (var slot in slots)
            {
                var label = slot.GetSlotInfo().SlotDescription;
                if (label.Contains("(Digital Signature Pin)"))
                {
                    foreach (var item in Slots)
                    {
                        // Attaches to each main slot whose description is contained in the PIN
                        // slot's own; for example, a main slot "X" receives "X (Digital Signature
                        // Pin)".
                        if (label.Contains(item.Pkcs11Slot.GetSlotInfo().SlotDescription))
                        {
                            item.SecondaryPkcs11Slot = slot;
                        }
                    }
                }
            }
        }
        private string LoadDLL(string resource)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Resources are looked up under the "SK_Token." prefix followed by the file name.
            using (var stream = assembly.GetManifestResourceStream($"SK_Token.{ resource }"))
            using (var algo = new SHA1CryptoServiceProvider())
            {
                byte[] resourceBytes = new byte[stream.Length];
                stream.Read(resourceBytes, 0, resourceBytes.Length);
                string dllPath = Path.GetTempPath() + resource;

                // The file is rewritten only when it is missing or its SHA-1 hash differs, so an
                // identical copy already on disk is reused as is.
                if (!File.Exists(dllPath) ||
                    !algo.ComputeHash(resourceBytes).SequenceEqual(algo.ComputeHash(File.ReadAllBytes(dllPath))))
                {
                    File.WriteAllBytes(dllPath, resourceBytes);
                }
                return dllPath;
            }
        }

        public class Type
        {
            /// <summary>
            /// The base Type names no library and sets neither flag.
            /// </summary>
            public virtual string Resource => null;

            public virtual bool IsCC => false;

            public virtual bool IsFIPS => false;
        }

        public class IDPrimeMD : Type
        {
            public static string Name { get { return "Gemalto ID Prime MD (CC)"; } }
            public override string Resource => "IDPrimePKCS11.dll";
            public override bool IsCC => true;
        }

        public class FIPS : Type
        {
            public static string Name { get { return "Gemalto eToken (FIPS)"; } }
            /// <summary>
            /// Uses the same file as eToken; the two types differ only in IsFIPS.
            /// </summary>
            public override string Resource => "eToken.dll";

            public override bool IsFIPS => true;
        }

        public class eToken : Type
        {
            public static string Name { get { return "Gemalto eToken (Legacy)"; } }
            public override string Resource => "eToken.dll";
        }
    }
}
