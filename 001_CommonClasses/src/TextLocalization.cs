/*
 * Looks up localized strings through a ResourceManager over the base name _path in the given
 * assembly, or in this assembly when none is given.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;

namespace CommonClasses
{
    public class TextLocalization
    {
        protected ResourceManager m_res_man;
        
        public TextLocalization(string _path, Assembly _ass = null)
        {
            Assembly lass = _ass;

            if (lass == null)
            {
                lass = Assembly.GetExecutingAssembly();
            }

            m_res_man = new ResourceManager(_path, lass);
        }
        
        public virtual string getText(string _id)
        {
            // Exceptions such as a missing resource file give an empty string; GetString itself
            // returns null for an unknown id.
            string lret = "";
            try
            {
                lret = m_res_man.GetString(_id);
            }
            catch (Exception){}
            return lret;
        }
    }
}
