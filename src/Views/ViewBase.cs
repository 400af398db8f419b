/*
 * Serves as the base control for operator IO views. It keeps the instruction model it was built
 * with, loads resources, and reads the skin settings from Resources\Tpu.xml under the application
 * folder. It also creates the Courier New text font and centered string format that views can use.
 * The key and shortcut-bar hooks are virtual: by default the key handlers return true and the
 * shortcut handler does nothing, so derived views override only what they handle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Skin;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    public class ViewBase : DRAVEVIO.Robotics.Paint.TPU.TpuControlBase
    {
        private UIInstructionModel _uiInstructionViewModel;
        private StringFormat _stringFormatText;
        private Font _fontText;
        
        public ViewBase(UIInstructionModel uiInstructionViewModel)
        {
            ViewModel = uiInstructionViewModel;

            ResourceManager.Instance.LoadResources(this);

            XmlDocument resourceXml = new XmlDocument();
            // A load failure is logged and rethrown, so the view is not built without its skin.
            try  
            { 
                resourceXml.Load(GetApplicationFolder() + @"\Resources\Tpu.xml");
            }
            catch (System.Exception ex) 
            { 
                Log.Exception(ex);
                throw;
            }
            
            List<Skin.Skin> skins = new List<Skin.Skin>();
            Skin.Skin processInstructionSkin;
            
            //get skin name
            string activeSkin = ((XmlElement)resourceXml.SelectSingleNode(@"/TPU/Skins/ActiveSkin")).Attributes["ref"].Value;

            //find active skin
            foreach(XmlNode skinNode in resourceXml.SelectNodes(@"/TPU/Skins/Skin"))
            {
                // Every Skin element is built; a matching name becomes m_Skin, with the last match
                // winning if names repeat, and m_Skin is left unchanged when none matches.
                processInstructionSkin = new Skin.Skin(skinNode as XmlElement);
                if (processInstructionSkin.Name == activeSkin)
                {
                    m_Skin = processInstructionSkin;
                }
                
                skins.Add(processInstructionSkin);
            }

            _stringFormatText = new StringFormat();
            _stringFormatText.LineAlignment = StringAlignment.Center;
            _fontText = new Font("Courier New", 10, FontStyle.Regular);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes whatever format and font the properties hold at this point, including
                // ones a caller assigned in place of those created in the constructor.
                _stringFormatText.Dispose();
                _fontText.Dispose();
            }
            base.Dispose(disposing);
        }

        public UIInstructionModel ViewModel
        {
            get { return _uiInstructionViewModel; }
            set { _uiInstructionViewModel = value; }

        }

        public StringFormat StringFormatText
        {
            get { return _stringFormatText; }
            set { _stringFormatText = value; }
        }

        public Font FontText
        {
            get { return _fontText; }
            set { _fontText = value; }
        }
        
        #region Methods

        // user pressed a key
        internal virtual bool TPKeyDown(DRAVEVIO.Robotics.Paint.TPU.TpuKeyEventArgs tpuKey)
        {
            return true;
        }

        // user pressed a key
        internal virtual bool TPKeyChar(DRAVEVIO.Robotics.Paint.TPU.TpuKeyEventArgs tpuKey)
        {
            return true;
        }

        // user released a key
        internal virtual bool TPKeyUp(DRAVEVIO.Robotics.Paint.TPU.TpuKeyEventArgs tpuKey)
        {
            return true;
        }

        // a button on the shortcut bar pressed
        internal virtual void OnTpuCommand(DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar.TpuShortcut sender)
        {
        }

        #endregion
    }
}
