using System;
using Brivelin.Preview;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using CyroLor;
using CyroLor.Project;
using System.Collections.Generic;
using CyroLor.SceneObjects;

#pragma warning disable 1574
namespace CyroLor.SceneObjects
{
	/// <summary>
	/// A fitment-like grouping, which can be used to group SceneObjects. All SceneObjects within a group SHOULD move together.
	/// </summary>
    public class SceneGroup : SceneFitment
    {
        /// <summary>
        /// Creates a new :SceneGroup instance.
        /// </summary>
        public SceneGroup(int globalID, int iGroupCount, bool mayMove, BrivelinPreview Player, string path, string url)
            : base(globalID, iGroupCount, mayMove, Player, path, url)
        {
            // The group is stored and read back as its own ";GROUP" section, so the type must be
            // set before any write.
            type = ObjType.Group;

            sceneObj = Player.CurrentObject;
            objId = globalID;
            groupObjId = iGroupCount;

            // We want to move the whole group
            sceneObj.Moveable = true;
            sceneObj.Selectable = true;
            SceneObj.Name = "Group " + (iGroupCount + 1);

            ArtName = ResourceHelper.GetString("strGroup") + " " + (iGroupCount + 1);
            Description = string.Empty;

            // Fit to floor, don't move in horizontal plane
            vertPos = sceneObj.GetWorldPosition().z - (SceneObj.GetWorldExtends().z / 2.0);
            Move(0,0,0, true);
        }

        /// <summary>
        /// Only used when modifying Settings.
        /// </summary>
        public SceneGroup()
        {
        }

        /// <summary>
        /// List containting all SceneFitments which are part of the group
        /// </summary>
        private System.Collections.Generic.List<SceneFitment> f_Fitments = new System.Collections.Generic.List<SceneFitment>();

        /// <summary>
        /// Adds a new SceneFitment to the group
        /// </summary>
        /// <param name="fitment"></param>
        public void Add(SceneFitment fitment)
        {
            // Adding the same fitment twice would double its price and its description text, so
            // duplicates are ignored.
            if (f_Fitments.Contains(fitment))
            {
                return;
            }
            f_Fitments.Add(fitment);

            // Joins descriptions with " + ", e.g. "Table" then "Chair" gives "Table + Chair".
            if (Description != String.Empty)
            {
                Description += " + ";
            }
            Description += fitment.Description;
            Price += (fitment).Price;

            // Parenting the node makes the fitment follow the group in the scene; turning off
            // Moveable and Selectable stops it from being picked or dragged on its own.
            fitment.SceneObj.Parent = this.SceneObj;
            fitment.Moveable = false;
            fitment.Selectable = false;
            fitment.Select(false);

            // Update the extends field
            SetExtend();
            // Move the group to its new position
            base.SetPosition();
        }

        public void Remove(SceneFitment fitment)
        {
            if (!f_Fitments.Contains(fitment))
            {
                // Nothing to do we don't contain the fitment...
                return;
            }

            f_Fitments.Remove(fitment);
            if (Description.Length > 0)
            {
                // Replace removes every occurrence of the text and leaves the " + " separator in
                // place, so names that recur or overlap change other entries too.
                Description = Description.Replace(fitment.Description, "");
            }
            Price -= ((SceneFitment)fitment).Price;
            // Once detached, the fitment again moves on its own, and it gets back Moveable and
            // Selectable so it can be edited alone.
            SceneObj.RemoveChild(fitment.SceneObj);

            fitment.Moveable = true;
            fitment.Selectable = true;

            // Update the extends field
            SetExtend();
            // Move the group to its new position
            base.SetPosition();
        }

        /// <summary>
        /// Write the needed data of the group to the projectdata
        /// </summary>
        /// <param name="projectData"></param>
        public override void WriteData(ProjectData projectData)
        {
            // Member guids are joined with ';' and no trailing separator, e.g. "g1;g2;g3"; an
            // empty group writes an empty list.
            string fitmentList = string.Empty;
            for (int i = 0; i < f_Fitments.Count; i++)
            {
                fitmentList += f_Fitments[i].Guid;
                if (i < f_Fitments.Count - 1)
                {
                    fitmentList += ';';
                }
            }
            projectData.AddData(fitmentList, true);
            projectData.AddData(ArtName, false);

            projectData.FinishDataSection(";GROUP");
        }

        /// <summary>
        /// Repositions all fitments of the group and the group itself.
        /// </summary>
        public override void SetPosition()
        {
            foreach (SceneFitment fit in f_Fitments)
            {
                fit.SetPosition();
            }

            base.SetPosition();
        }

        /// <summary>
        /// Rotates the group, rotates all fitments within the group aswell
        /// </summary>
        /// <param name="degree"></param>
        /// <param name="save"></param>
        /// <param name="rotationAxis"></param>
        public override void Rotate(float degree, bool save, Axis rotationAxis)
        {
            base.Rotate(degree, save, rotationAxis);

            // If we don't save no further rotation has to take place
            if (!save)
            {
                return;
            }

            // Each member takes the group's whole rotation, not a delta, then is placed again so
            // that it turns with the group.
            foreach (SceneFitment fit in f_Fitments)
            {
                fit.Rotation = this.rotation;
                fit.SetPosition();
            }

        }

        public override void MoveAbsolute(Vector3 xyz, bool savePos)
        {
            base.MoveAbsolute(xyz, savePos);

            foreach (SceneFitment fit in f_Fitments)
            {
                fit.SetPosition();
            }
        }

        #region Properties

        public int Length
        {
            get
            {
                return f_Fitments.Count;
            }
        }

        public System.Collections.Generic.List<CyroLor.SceneObjects.SceneFitment> Fitments
        {
            get
            {
                // This returns the live list, so changes made through it skip the price,
                // description and parenting kept by Add and Remove.
                return f_Fitments;
            }
        }

        public new string Name
        {
            get {
                return base.ArtName;
            }
            set {
                // Sets both the scene node name and ArtName, so the viewer and the saved name stay
                // the same.
                this.sceneObj.Name = value;
                base.ArtName = value;
            }
        }

        public override bool Deleted
        {
            get
            {
                return base.deleted;
            }
            set
            {
                base.deleted = value;

                // Deleting or restoring the group does the same to every member.
                foreach (SceneFitment fitment in f_Fitments)
                {
                    fitment.Deleted = value;
                }
            }
        }
        #endregion Properties
    }
}
#pragma warning restore 1574
