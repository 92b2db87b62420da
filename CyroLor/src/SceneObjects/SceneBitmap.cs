/*
 * Holds the settings for one rendered snapshot of the scene: target file, display type,
 * antialiasing quality, an active flag, output size, camera angles and zoom. SaveSceneBmp applies
 * the angles and zoom to a BrivelinPreview, raytraces at the stored size, writes a BMP and
 * restores the preview's camera and zoom. The same fields are persisted two ways, as XML child
 * elements and as a field list read back by splitting on ';', and each reader expects exactly what
 * its writer produced. Angles and zoom are part of neither form.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Xml;
using Brivelin.Preview;
using Brivelin.CyVisu.Public;
using CyroLor.Project;

namespace CyroLor.SceneObjects
{
	public class SceneBitmap
	{
		string m_sFileName = "";
		Brivelin.Preview.AntialiasMode m_antialiasing;
		int m_nDisplayType;
		/// <summary>
		/// Output size of the raytraced image in pixels; defaults to 100 by 100.
		/// </summary>
		int m_nQualityHeight = 100;
		int m_nQualityWidth = 100;
		bool m_active = false;
		double m_phi;
		double m_psi;
		/// <summary>
		/// Zero makes SaveSceneBmp fit the whole scene with ShowAll instead of applying a fixed
		/// zoom.
		/// </summary>
		double m_dblZoom = 1.0;

		public SceneBitmap()
		{
		}
		public SceneBitmap(string fileName)
		{
			m_sFileName = fileName;
		}
		public SceneBitmap(string fileName, int displayType, Brivelin.Preview.AntialiasMode quality, bool active)
		{
			m_sFileName = fileName;
			m_nDisplayType = displayType;
			m_antialiasing = quality;
			m_active = active;
		}

		public void GetDimension(ref int refWidth, ref int refHeight)
		{
			refWidth = m_nQualityWidth;
			refHeight = m_nQualityHeight;
		}

		public void SetDimension(int newWidth, int newHeight)
		{
			m_nQualityWidth = newWidth;
			m_nQualityHeight = newHeight;
		}

		/// <summary>
		/// The preview's angles and zoom are captured first and restored at the end, so the user's
		/// view comes back even when writing the file fails.
		/// </summary>
		public void SaveSceneBmp(BrivelinPreview preview, string sDir)
		{
			double currPhi = preview.Camera.Phi;
			double currPsi = preview.Camera.Psi;
			double currZoom = preview.Zoom;

			if( m_dblZoom == 0)
				preview.ShowAll();
			else
				preview.Zoom = m_dblZoom;
			preview.Camera.Phi = m_phi;
			preview.Camera.Psi = m_psi;
			DisplayMode oldDM = preview.DisplayMode;
			preview.Refresh();
			System.Drawing.Bitmap bmp = preview.RaytraceToBitmap(m_nQualityWidth, m_nQualityHeight, m_antialiasing);
			try
			{
				bmp.Save(m_sFileName, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			catch(System.Exception ex)
			{
				// Save errors are shown to the user instead of thrown; the exception text is
				// appended only when Globals.IsDebug is set.
				string sMsg = ResourceHelper.GetString("msgBmpSaveFailed");
				if( Globals.IsDebug )
					sMsg += "\n\n" +ex.Message;
				System.Windows.Forms.MessageBox.Show(sMsg);
			}

			preview.DisplayMode = oldDM;
			preview.Camera.Phi = currPhi;
			preview.Camera.Psi = currPsi;
			preview.Zoom = currZoom;
		}

		/// <summary>
		/// The element name carries the index, so index 3 yields &lt;Bitmap3&gt;. Quality is stored
		/// as the enum's integer value, and Ray is always written empty.
		/// </summary>
		public XmlElement WriteXml(XmlDocument doc, int nNodeIndex)
		{
			XmlElement xEle = doc.CreateElement("Bitmap" + nNodeIndex);

			XmlNode myNode = xEle;

			XmlElement elFile = doc.CreateElement("File");
			elFile.InnerText = m_sFileName;
			myNode.AppendChild(elFile);

			XmlElement elType = doc.CreateElement("Type");
			elType.InnerText = System.Xml.XmlConvert.ToString(m_nDisplayType);
			myNode.AppendChild(elType);

			XmlElement elActive = doc.CreateElement("Active");
			elActive.InnerText = System.Xml.XmlConvert.ToString(m_active);
			myNode.AppendChild(elActive);

			XmlElement elQuality = doc.CreateElement("Quality");
			elQuality.InnerText = System.Xml.XmlConvert.ToString((int)m_antialiasing);
			myNode.AppendChild(elQuality);

			XmlElement elQualityH = doc.CreateElement("Height");
			elQualityH.InnerText = System.Xml.XmlConvert.ToString(m_nQualityHeight);
			myNode.AppendChild(elQualityH);

			XmlElement elQualityW = doc.CreateElement("Width");
			elQualityW.InnerText = System.Xml.XmlConvert.ToString(m_nQualityWidth);
			myNode.AppendChild(elQualityW);

			XmlElement elRay = doc.CreateElement("Ray");
			myNode.AppendChild(elRay);

			return xEle;
		}

		/// <summary>
		/// Children are found by name, so their order does not matter. A missing child or bad value
		/// throws at that field, leaving earlier fields updated and later ones unchanged; the error
		/// is shown only in debug.
		/// </summary>
		public void ReadXml(XmlNode xData)
		{
			try
			{
				XmlNode xNode = xData.SelectSingleNode("File");
				m_sFileName = xNode.InnerText;
				xNode = xData.SelectSingleNode("Type");
				m_nDisplayType = System.Xml.XmlConvert.ToInt32(xNode.InnerText);
				xNode = xData.SelectSingleNode("Active");
				m_active = System.Xml.XmlConvert.ToBoolean(xNode.InnerText);
				xNode = xData.SelectSingleNode("Quality");
				Quality = (Brivelin.Preview.AntialiasMode)System.Xml.XmlConvert.ToInt32(xNode.InnerText);
				xNode = xData.SelectSingleNode("Height");
				m_nQualityHeight = System.Xml.XmlConvert.ToInt32(xNode.InnerText);
				xNode = xData.SelectSingleNode("Width");
				m_nQualityWidth = System.Xml.XmlConvert.ToInt32(xNode.InnerText);
			}
			catch(System.Exception ex)
			{
				if (Globals.IsDebug)
					System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// The fields are added in the order ReadData reads them: file, display type, quality as
		/// int, active, height, width.
		/// </summary>
		internal void WriteData(ProjectData data)
		{
			data.AddData(FileName, true);
			data.AddData(DisplayType, true);
			data.AddData((int)Quality, true);
			data.AddData(Active, true);
			data.AddData(m_nQualityHeight, true);
			data.AddData(m_nQualityWidth, true);
		}

		/// <summary>
		/// Fewer than six fields throws IndexOutOfRangeException, which is not caught here.
		/// </summary>
		public void ReadData(string projectData)
		{
			string[] arrData= projectData.Split(';');
			int n =0;
			FileName = arrData[n++];
			DisplayType = Globals.ConvertSavely<int>(arrData[n++], 2);
			Quality = (AntialiasMode)Globals.ConvertSavely<int>(arrData[n++], 3);
			Active = Globals.ConvertSavely<bool>(arrData[n++], true);
			m_nQualityHeight = Globals.ConvertSavely<int>(arrData[n++], 100);
			m_nQualityWidth = Globals.ConvertSavely<int>(arrData[n], 100);
		}
		public AntialiasMode Quality
		{
			get { return m_antialiasing; }
			set { m_antialiasing = value; }
		}
		public string FileName
		{
			get { return m_sFileName; }
			set { m_sFileName = value; }
		}
		public int DisplayType
		{
			get { return m_nDisplayType; }
			set { m_nDisplayType = value; }
		}
		public bool Active
		{
			get { return m_active; }
			set { m_active = value; }
		}
		public double BmpPhi
		{
			get { return m_phi; }
			set { m_phi = value; }
		}
		public double BmpPsi
		{
			get { return m_psi; }
			set { m_psi = value; }
		}
		public double Zoom
		{
			get { return m_dblZoom; }
			set { m_dblZoom = value; }
		}
	}
}
