/*
 * Wraps a Unity WWWForm so every field name, value and filename passes through Sec.encrypt before
 * being added; callers send the exposed form.
 */
using UnityEngine;

namespace PelraVio
{
    public class NormetiaForm
    {
        public WWWForm form;

        public NormetiaForm()
        {
            form = new WWWForm();
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void AddField(string index, string data)
        {
            form.AddField(Sec.encrypt(index), Sec.encrypt(data));
        } 

        /// <summary>
        /// A null or empty filename uses the overload without a filename.
        /// </summary>
        public void AddBinaryData(string index, byte[] data, string filename = null)
        {
            if (string.IsNullOrEmpty(filename))
                form.AddBinaryData(Sec.encrypt(index), data);
            else
                form.AddBinaryData(Sec.encrypt(index), data, Sec.encrypt(filename));
        }

    }
}
