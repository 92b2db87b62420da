using System;
using Brivelin.CyMath;
using Brivelin.Preview;
using CyroLor.Project;
using System.Collections.Generic;
using CyroLor.SceneObjects;

namespace CyroLor.SceneObjects
{
	/// <summary>
	/// Represents a room with a floor and a name.
	/// </summary>
	public class SceneRoom
	{
		public SceneRoom(SceneFloor floor, double height)
		{
            // The height argument is not stored.
            f_Floor = floor;
		}

        /// <summary>
        /// Generates a new :SceneRoom instance
        /// </summary>
        public SceneRoom()
        {
        }

        /// <summary>
        /// Used when opening a project (CSX)
        /// </summary>
        /// <param name="roomData"></param>
        public SceneRoom(string roomData)
        {
            ReadData(roomData);
        }

        #region Members
        /// <summary>
        /// The floor of the room which stores the dimensions of a room
        /// </summary>
        private SceneFloor f_Floor;

        /// <summary>
        /// The name of the room
        /// </summary>
        private string f_Name;

        #endregion Members

        #region Properties
        public SceneFloor Floor
        {
            get
            {
                return f_Floor;
            }
            set
            {
                f_Floor = value;
            }
        }

        public String Name
        {
            get
            {
                return f_Name;
            }
            set
            {
                f_Name = value;
            }
        }
        #endregion Properties

		public void WriteData(ProjectData projectData)
		{
			if (f_Floor != null)
			{
				f_Floor.WriteData(projectData);
			}

            // "ROOMFLOOR" is written even when there is no floor, so the reader always finds the
            // section it splits on.
            projectData.FinishDataSection("ROOMFLOOR");

            // Write roomname
            projectData.AddData(f_Name);

            projectData.FinishDataSection("STORYROOM");

		}

        /// <summary>
        /// Reads the room data from the given data package
        /// </summary>
        /// <param name="dataArray"></param>
        /// <returns></returns>
        public string ReadData(string dataArray)
        {
            List<string> roomComponents = ProjectData.ExtractData(dataArray, "ROOMFLOOR");

            // Index 0 must exist in the list; an empty text or one starting with "Empty" leaves
            // the room without a floor.
            if (roomComponents[0] != String.Empty && !roomComponents[0].StartsWith("Empty"))
            {
                f_Floor = new SceneFloor(roomComponents[0]);
            }

            // The name follows the floor section; the "Empty" story has neither.
            if (roomComponents.Count > 1)
                f_Name = roomComponents[1].Split(';')[0];

            return string.Empty;
        }
    }
}
