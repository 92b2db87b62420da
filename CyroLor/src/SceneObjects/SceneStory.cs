using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.Preview;
using CyroLor.Project;
using Brivelin.CyVisu.Public;
using CyroLor.SceneObjects;

namespace CyroLor.SceneObjects
{
	/// <summary>
	/// Zusammenfassung für SceneStory.
	/// </summary>
	public class SceneStory : IStoreable
	{
        private bool internalWall = false;
        public SceneStory()
        {
            f_Rooms = new List<SceneRoom>();
            f_Ceilings= new List<SceneCeiling>();
        }

        public SceneStory(List<SceneRoom> rooms, List<SceneCeiling> ceilings, double height)
        {
            f_Rooms = rooms;
            f_Height = height;
            f_Ceilings = ceilings;
        }

        public SceneStory(SceneFloor floor, SceneCeiling ceiling, ISceneNode storySolid)
            : this()
        {
            // The list made by this() is replaced, so the story starts with just this one ceiling.
            f_Ceilings = new List<SceneCeiling>();
            f_Ceilings.Add(ceiling);

            f_StorySolid = storySolid;
            SceneRoom room = new SceneRoom();
            room.Floor = floor;

            f_Rooms.Add(room);

            // The new room becomes the current room; the current ceiling is not set.
            f_CurrentRoom = room;
        }

        /// <summary>
        /// Used on opening a project (CSX)
        /// </summary>
        /// <param name="projectData"></param>
        public SceneStory(string projectData)
        {
            ReadData(projectData);
        }

        public bool IsInternal
        {
            get { return internalWall; }
            set { internalWall = value; }
        }

		#region Members
		/// <summary>
		/// The upper structure
		/// </summary>
		private ISceneNode f_StorySolid;

		/// <summary>
		/// <see cref="Rooms"/> Property
		/// </summary>
		private List<SceneRoom>	f_Rooms;

		/// <summary>
		/// <see cref="Ceilings"/> Property
		/// </summary>
		private List<SceneCeiling> f_Ceilings;

		/// <summary>
		/// <see cref="CurrentRoom"/> Property
		/// </summary>
		private SceneRoom		f_CurrentRoom;

		/// <summary>
		/// <see cref="CurrentCeiling"/> Property
		/// </summary>
		private SceneCeiling	f_CurrentCeiling;

        /// <summary>
        /// <see cref="Height"/> Property
        /// </summary>
        private double			f_Height;
		#endregion Members

		#region Properties
        /// <summary>
        /// The story solid
        /// </summary>
        public ISceneNode StorySolid
        {
            get
            {
                return f_StorySolid;
            }
            set
            {
                f_StorySolid = value;
            }
        }
		/// <summary>
		/// List store all rooms
		/// </summary>
		public List<SceneRoom> Rooms
		{
			get
			{
				return f_Rooms;
			}
		}

		/// <summary>
		/// The current room of the story
		/// </summary>
		public SceneRoom CurrentRoom
		{
			get
			{
				return f_CurrentRoom;
			}
			set
			{
				f_CurrentRoom = value;
			}
		}

		/// <summary>
		/// The current ceiling used
		/// </summary>
		public SceneCeiling CurrentCeiling
		{
			get
			{
			    return f_CurrentCeiling;
			}
			set
			{
				f_CurrentCeiling = value;
			}
		}

		/// <summary>
		/// The height of this story
		/// </summary>
		public double Height
		{
			get
			{
				return f_Height;
			}
			set
			{
				f_Height = value;
			}
		}
		#endregion Properties
		/// <summary>
		/// List containint all ceilings
		/// </summary>
		public List<SceneCeiling> Ceilings
		{
			get
			{
				return f_Ceilings;
			}
		}

		/// <summary>
		/// Write the data to file
		/// </summary>
		public void WriteData(ProjectData projectData)
		{
			foreach (SceneRoom room in f_Rooms)
			{
				room.WriteData(projectData);
			}

            projectData.FinishDataSection("STORYROOMS");

			foreach (SceneCeiling ceiling in f_Ceilings)
			{
				if (ceiling != null)
				{
					ceiling.WriteData(projectData);
				}
			}

			projectData.FinishDataSection("STORYCEILINGS");

			// The height section comes after the ceilings, and ReadData expects exactly this
			// order: rooms, ceilings, story data.
			projectData.AddData(f_Height);

            projectData.FinishDataSection("STORYDATA");

            // f_StorySolid and IsInternal are not written, so both keep their defaults after a
            // load.
            projectData.FinishDataSection("STORY");
			// f_StorySolid will not be used...
		}

        /// <summary>
        /// Reads the story data from a given datapackage
        /// </summary>
        /// <param name="dataArray"></param>
        /// <returns></returns>
        public string ReadData(string dataArray)
        {
            f_Rooms = new List<SceneRoom>();

            List<string> storyComponents = ProjectData.ExtractData(dataArray, "STORYROOMS");
            
            List<string> rooms = ProjectData.ExtractData(storyComponents[0], "STORYROOM");

            // Reading rooms
            foreach (string r in rooms)
            {
                SceneRoom room = new SceneRoom(r);
                f_Rooms.Add(room);
            }

            f_Ceilings = new List<SceneCeiling>();

            // With no data after the rooms, the ceilings list stays empty and the height stays 0.
            if (storyComponents.Count > 1)
            {
                List<string> secondPart = ProjectData.ExtractData(storyComponents[1], "STORYCEILINGS");
                // Reading ceilings
                List<string> ceilings = ProjectData.ExtractData(secondPart[0], "STORYCEILING");

                foreach (string c in ceilings)
                {
                    SceneCeiling ceiling = new SceneCeiling(c);
                    f_Ceilings.Add(ceiling);
                }

                // Reading y.e. story height
                List<string> opt = ProjectData.ExtractData(secondPart[1], "STORYDATA");

                string[] optArray = opt[0].Split(';');

                // A height that cannot be parsed falls back to 2.8.
                f_Height = Globals.ConvertSavely(optArray[0], (2.8));
            }
            return string.Empty;
        }
    }
}
