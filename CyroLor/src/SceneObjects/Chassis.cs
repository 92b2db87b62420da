using System;
using Brivelin.CyMath;
using Brivelin.Preview;
using Brivelin.CyVisu.Public;
using CyroLor;
using CyroLor.Project;

namespace CyroLor.SceneObjects
{
	/// <summary>
	/// Zusammenfassung für Chassis.
	/// </summary>
	internal class Chassis : SceneObject
	{
		/// <summary>
		/// Three dimensional double Array with the points of the chassis
		/// </summary>
        private double[][][] m_pointsChassis = null;

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        /// <param name="pointsChassis">Three dim. double array with the points chassis</param>
        /// <param name="Player">The :BrivelinPreview object</param>
        /// <param name="filePath">Full path to the properties file</param>
        internal Chassis(double[][][] pointsChassis, BrivelinPreview Player, string filePath)
            : base(0, ObjType.Roof, 0, Player, filePath, string.Empty)
        {
            m_pointsChassis = pointsChassis;
        }

        /// <summary>
        /// Writes the chassis Data to projectData
        /// </summary>
		public override void WriteData(ProjectData projectData)
		{
            // Each point is written as an x, y, z section of its own, and each outline's points
            // are closed by a "POINTS" section.
            for (int chassis = 0; chassis < m_pointsChassis.Length; chassis++)
            {
                for (int point = 0; point < m_pointsChassis[chassis].Length; point++)
                {
                    // Write Point x,y,z of the current chassis
                    projectData.AddData(m_pointsChassis[chassis][point][0], true);
                    projectData.AddData(m_pointsChassis[chassis][point][1], true);
                    projectData.AddData(m_pointsChassis[chassis][point][2], true);
                    projectData.FinishDataSection("POINT");
                }

                projectData.FinishDataSection("POINTS");
            }
		}
	}
}
