/*
 * Coordinates an editing session on a 3D scene. It keeps the current object and the marked
 * selection, and turns clicks, drags, drops and keys into adding, moving, copying, deleting,
 * grouping and retexturing fitments, windows, walls and the base area. AddObject stores each scene
 * node in Project.SceneNodes and its SceneObject in Project.AllObjects under one index, which
 * becomes the object's ObjId; the per-type lists (Fitments, Windows, Walls, Groups) are reached
 * through GroupObjId. Edits append UnRedo entries to qList, where unRedoSteps is the cursor of
 * applied entries and entries sharing an UndoCount are undone together. NewProject, run by the
 * constructor and LoadProject, builds the Project, base area and cross and clears undo, so it
 * precedes other calls. Copy, paste, window placement and the height and rotation tools are modes
 * held in flags that the click, move and key handlers check first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.Geo;
using CyroLor.Project;
using CyroLor.SceneObjects;
using DataTable = System.Data.DataTable;
using IMaterial = Brivelin.CyVisu.Public.IMaterial;
using ISceneNode = Brivelin.CyVisu.Public.ISceneNode;
using Path = System.IO.Path;
using File = System.IO.File;

namespace CyroLor
{
	public class Manager
	{
		#region Event Methods

		/// <summary>
		/// Raised with a state telling listeners that a redo tail was dropped (ClearRedo), an entry
		/// or group was recorded (AddUndoEntry), an undo or redo step ran, or the whole history was
		/// cleared (ClearAll).
		/// </summary>
		public event UnRedoChangedFunc UnRedoChanged;
		/// <summary>
		/// StartCopying and FinishCopying bracket each copy, paste, viewer insert and window copy
		/// mode. FinishCopying is raised whether the mode ends with a placing click or is
		/// cancelled.
		/// </summary>
		public event System.EventHandler StartCopying;
		public event System.EventHandler FinishCopying;
		/// <summary>
		/// Raised while a window slides along its wall, so listeners can show its new position.
		/// </summary>
		public event System.EventHandler SceneWindowChanged;
		public event System.EventHandler SelectionChanged;
		/// <summary>
		/// Raised before an undo and when a move ends, so editors holding typed input can push it
		/// into the project first.
		/// </summary>
		public event System.EventHandler BeforeUndo;
		public event StatusTextChangedFunc StatusTextChanged;
		public event System.EventHandler SelectedTypeChanged;
		/// <summary>
		/// Raised when a fitment is inserted from the viewer, and again each time the mouse
		/// re-enters the view while that fitment still waits for its placing click.
		/// </summary>
		public event System.EventHandler GetPosition;
		/// <summary>
		/// BeginLoading and LoadingProgress forward the Project's events of the same names with the
		/// same sender and arguments. LoadingFinished is raised by LoadProject.
		/// </summary>
		public event LoadingProgressChangedFunc BeginLoading;
		public event System.EventHandler LoadingProgress;
		public event LoadingFinishedFunc LoadingFinished;

		#endregion

		#region Private Members

		/// <summary>
		/// Object id given to the cross. p_SetCurSel highlights only objects whose id is above it.
		/// Because NewProject and InitProject add the base area and then the cross, those two take
		/// the lowest free ids.
		/// </summary>
		public const int CrossID = 1;

		//base scene files
		private readonly string baseAreaFile = "\\base\\flaeche.cyg";
		private readonly string baseCrossFile = "\\base\\fadenkreuz.cyg";

		/// <summary>
		/// BKColorChanged stores the viewer's current BackColor into the color matching
		/// Project.IsNight, and DayNight applies the matching one.
		/// </summary>
		private Color backgroundColorDay = Color.White;
		private Color backgroundColorNight = Color.FromArgb(7, 9, 70);
		/// <summary>
		/// Set by ChangeBackGroundColor when it wrote BackColor itself. BKColorChanged then does
		/// not store that color as a user choice.
		/// </summary>
		private bool viewerLightIsSwitched;

		private Configuration config; //the config file
		/// <summary>
		/// True while copies follow the mouse before their placing click. While it is set, clicks,
		/// Paste, MouseEnter and Escape finish or cancel the copy instead of changing the
		/// selection.
		/// </summary>
		private bool copying;
		/// <summary>
		/// Armed by the H key. The next click, or a second H, copies the reference object's height
		/// to the selection through ResetZPosition.
		/// </summary>
		private bool copyHeight;
		/// <summary>
		/// Tells whether the running copy takes its sources from the clipboard list (ringArray) or
		/// from the current selection.
		/// </summary>
		private bool copyToClipboard;
		/// <summary>
		/// ObjId of the fitment that was current when a copy started from the selection. A later
		/// clipboard paste looks this id up in ringArray to choose the fitment that the mouse point
		/// anchors.
		/// </summary>
		private int copyId;
		/// <summary>
		/// Node GUID of the current object, refreshed by SetCurObj(int) and p_SetCurSel. A Ctrl
		/// toggle in p_SetCurSel uses it to find the fitment to deselect.
		/// </summary>
		private Guid selectedNodeId;
		private ObjType curObjType;
		private string curDragFile;
		/// <summary>
		/// Index of the current object in both Project.SceneNodes and Project.AllObjects.
		/// </summary>
		private int curObjId;

		// Contains the legth and the depth of the current wall
		private double[] dims = new double[9];

		/// <summary>
		/// AddObject passes each newly dropped fitment to this so its data is read from the dragged
		/// file.
		/// </summary>
		private FitmentData fitData;
		private bool dragMat;
		private bool dragTexture;
		/// <summary>
		/// Set on drag enter when Ctrl is held and something is marked. The dropped fitment then
		/// starts at the last marked fitment's height, and InsertFitment does not drop it to height
		/// 0.
		/// </summary>
		private bool dragDisableZ;
		private bool dragging;
		/// <summary>
		/// Set when the dragged path is not an existing file. DragOver then ignores the drag, and
		/// DragDrop only clears the flag.
		/// </summary>
		private bool invalidDragFile;
		/// <summary>
		/// Armed by the W key. The next click on the room solid snaps the selection to the clicked
		/// wall through MoveToWall and disarms the tool.
		/// </summary>
		private bool findSnapPoint;
		/// <summary>
		/// Set by StartInsertingViewerFitment. The next click drops that fitment to height 0,
		/// commits its position and records its Insert undo entry.
		/// </summary>
		private bool fixHeightOnPaste;
		/// <summary>
		/// When true, ObjectMoved lets a dragged fitment's height follow the mouse.
		/// FixHeightAndPlaceObject and InsertFitment then do not drop fitments to height 0, unless
		/// allowVerticalMove is set. DragEnter resets it to true.
		/// </summary>
		private bool forceSnapping = true;
		/// <summary>
		/// Makes InsertFitment drop the new fitment to height 0 once. InsertFitment clears it
		/// again.
		/// </summary>
		private bool allowVerticalMove;
		/// <summary>
		/// Holds e.Snapped from ObjectEndMove while FixHeightAndPlaceObject runs, so a fitment that
		/// snapped keeps its height.
		/// </summary>
		private bool snapped;
		/// <summary>
		/// Set on drag enter when Shift is held and the first marked object is not a window.
		/// InsertFitment then keeps the existing marks and turns additive selection on instead of
		/// clearing them. It is cleared when a window file is dragged in.
		/// </summary>
		private bool useDefaultZ;
		/// <summary>
		/// Also read and written as SelectionEnabled. While it is false, clicks and moves are
		/// ignored and ObjectBeginMove freezes any node that is grabbed.
		/// </summary>
		private bool isInitialized;
		/// <summary>
		/// Records that ObjectBeginMove made a node immovable, so ObjectEndMove can make it movable
		/// again.
		/// </summary>
		private bool moveBlocked;
		/// <summary>
		/// Set by a paste that did not come from the shortcut. MouseEnter then starts the paste at
		/// the mouse position.
		/// </summary>
		private bool pendingPaste;
		private IMaterial mat;
		/// <summary>
		/// Armed by Ctrl+D. The next fitment click, or Ctrl+D again, copies the reference object's
		/// rotation through CopyRotation.
		/// </summary>
		private bool flipRotate;
		/// <summary>
		/// The marked objects. Copies, undo groups and most edits iterate this list, and undo
		/// entries keep clones of it to restore the selection later.
		/// </summary>
		private SceneObjectsArray markArray = new SceneObjectsArray();
		/// <summary>
		/// Objects whose nodes were movable when selection was disabled. Enabling selection makes
		/// only these movable again.
		/// </summary>
		private SceneObjectsArray lockedObjects = new SceneObjectsArray();
		/// <summary>
		/// The clipboard list, filled by copy and cut and read by paste. It is exposed as
		/// ClipboardObjects.
		/// </summary>
		private SceneObjectsArray ringArray = new SceneObjectsArray();
		/// <summary>
		/// Selection saved when a copy starts. CancelCopying restores it.
		/// </summary>
		private SceneObjectsArray selectionBeforeCopy;
		private readonly BrivelinPreview p;
		private string[] paths;
		/// <summary>
		/// Additive selection (Shift): p_SetCurSel adds the current object to markArray instead of
		/// clearing the marks first. It is also set whenever more than one object is marked, and is
		/// exposed as MultiSelect.
		/// </summary>
		private bool prevSel;
		/// <summary>
		/// Toggle selection (Ctrl): p_SetCurSel unmarks the current object if it is already marked.
		/// </summary>
		private bool toggleSelection;
		/// <summary>
		/// The undo history. Entries below unRedoSteps are applied, and entries from unRedoSteps up
		/// to groupIndex can be redone. Anything at or after the cursor is dropped when a new entry
		/// is made.
		/// </summary>
		private List<UnRedo> qList = new List<UnRedo>();

		//list with dimensions for object placement
		private decimal[][] quantities = new decimal[6][];

		/// <summary>
		/// Counts how many entries of the current undo group have been recorded. When it reaches
		/// the group size passed to MakeUndo, AddUndoEntry is raised once and the counter returns
		/// to 0. For a group of 3 it goes 1, 2, 3, then 0.
		/// </summary>
		private int unRedoCount;
		/// <summary>
		/// Number of qList entries currently applied. Undo lowers it; Redo and new entries raise
		/// it.
		/// </summary>
		private int unRedoSteps;
		/// <summary>
		/// Slot of the entry being recorded. After recording it is one past that entry, equal to
		/// unRedoSteps, which lets Redo run later while unRedoSteps is below it.
		/// </summary>
		private int groupIndex;
		/// <summary>
		/// ChangeView saves the camera angles here before switching to a new view, and restores
		/// them when leaving the top view.
		/// </summary>
		private double oldPhi;
		private double oldPsi;
		/// <summary>
		/// Zoom saved and restored by ChangeView together with the angles.
		/// </summary>
		private double oldZoom;
		/// <summary>
		/// Last world position of a drag or copy. Move handlers apply the difference from it to the
		/// other marked objects and then update it.
		/// </summary>
		private Vector3 oldPosition = new Vector3();
		/// <summary>
		/// Axis used by RotateFixedAngle and Rotate.
		/// </summary>
		private Axis rotationAxis = Axis.z;
		/// <summary>
		/// When true, fitments are pushed back inside the base area with ProofPosition after
		/// placement. ShowBaseArea forces it to false while the area is hidden.
		/// </summary>
		private bool placeObjOnArea;
		/// <summary>
		/// Set by edits, undo steps and view changes. SaveProject and NewProject clear it.
		/// </summary>
		private bool projectHasChanged;
		private RoomCreator room;
		private ArrayList selectedMeasure = new ArrayList();
		/// <summary>
		/// Wall transparency saved before a wall is shown at 0.5 while a window is placed or moved.
		/// Inserting, attaching or removing the window restores it. Exposed as WallOldAlpha.
		/// </summary>
		private double oldMouseAlphaY;
		/// <summary>
		/// A window is being dragged in or copied and follows the mouse along walls.
		/// </summary>
		private bool placingWindow;
		/// <summary>
		/// The window being placed already exists on a wall, so HandleNewWindow slides it instead
		/// of creating another.
		/// </summary>
		private bool buildWin;
		/// <summary>
		/// An existing window was grabbed in ObjectBeginMove and detached from its wall.
		/// ObjectEndMove reattaches it.
		/// </summary>
		private bool movingWindow;
		/// <summary>
		/// The cross object, shown at the mouse while fitments are dragged or copied.
		/// </summary>
		private SceneObject cross;
		private SceneFitment curFitment;
		private SceneObject curObject;
		private SceneWall currentWall;
		private SceneWindow curWindow;
		/// <summary>
		/// Object highlighted by GetObjectAtMouse. The height and rotation copy tools apply its
		/// values to the selection.
		/// </summary>
		private SceneObject referenceObject;
		/// <summary>
		/// Object the current copy started from. SetCurObj(int) also stores the previous current
		/// object here whenever no copy is running.
		/// </summary>
		private SceneObject copySourceObject;
		private SceneGroup curGroup;
		#endregion

		public Manager(Configuration config, BrivelinPreview preview, string[] paths)
		{
			this.paths = paths;
			p = preview;
			this.config = config;
			fitData = new FitmentData(this);

			// Each row gets eight entries before NewProject runs, because SetBaseAreaQuantities
			// writes up to index 7 of each row.
			for (int i = 0; i < quantities.Length; i++)
			{
				quantities[i] = new decimal[8];
			}
			for (int i = 0; i < 9; i++)
			{
				dims[i] = 0.0d;
			}

			// NewProject creates the Project, so the Project property is only set after this call.
			NewProject();

			this.Project.BeginLoading += new LoadingProgressChangedFunc(Project_BeginLoading);
			this.Project.LoadingProgress += new System.EventHandler(Project_LoadingProgress);
		}


		/// <summary>
		/// Passes the Project's loading start on to this Manager's subscribers, keeping the
		/// original sender and arguments.
		/// </summary>
		private void Project_BeginLoading(object sender, LoadingProgressChangedEventArgs e)
		{
			if (BeginLoading != null)
				BeginLoading(sender, e);
		}

		private void Project_LoadingProgress(object sender, EventArgs e)
		{
			if (LoadingProgress != null)
				LoadingProgress(sender, e);
		}

		/// <summary>
		/// Resets the editor to an empty project: a new Project, a cleared scene and measurements,
		/// fresh quantities and dims, the base area and cross added and sized, and undo cleared.
		/// Every failure is logged and swallowed, so the steps after it are skipped.
		/// </summary>
		public void NewProject()
		{
			try
			{
				prevSel = false;
				toggleSelection = false;
				// Handlers are attached to each new Project, because loading events come from the
				// instance held at that moment.
				this.Project = new Project.Project(this);
				this.Project.LoadingProgress += new System.EventHandler(Project_LoadingProgress);
				this.Project.BeginLoading += new LoadingProgressChangedFunc(Project_BeginLoading);

				// clear Nodes
				markArray.Clear();
				p.ClearScene();

				// reset quantities
				for (int i = 0; i < quantities.Length; i++)
				{
					quantities[i] = new decimal[8];
				}
				// Reads BaseX and BaseY of the Project just created, so it has to come after the
				// Project is made.
				SetBaseAreaQuantities();
				buildWin = false;
				placingWindow = false;
				copying = false;
				dragTexture = false;

				for (int i = 0; i < dims.Length; i++)
				{
					dims[i] = 0.0d;
				}
				//addBaseObject
				string filename = Path.Combine(config.InstallDir, "base", "flaeche.cyg");
				// The base area is added before the cross. Because AddObject fills the first free
				// slot, the two take the two lowest free ids.
				AddObject(ObjType.BaseArea, true, filename);


				IMaterial newMat = RoomCreator.BaseMaterial(p.CreateMaterial());


				// The material is set first, then the texture, both on the base area's first child
				// node.
				this.Project.BaseArea.SceneObj.GetChild(0).Material = newMat;
				this.Project.BaseArea.ChangeTexture(
					this.Project.BaseArea.SceneObj.GetChild(0),
					Path.Combine(config.InstallDir, "Logos", "Flaeche.png"));

				// Scales the loaded base mesh to the project's base size. With BaseX 10 and a mesh
				// 2 units wide, xFactor is 5, so the scaled width is 10; z keeps factor 1.
				double xFactor = this.Project.BaseX / this.Project.BaseArea.SceneObj.GetWorldExtends().x;
				double yFactor = this.Project.BaseY / this.Project.BaseArea.SceneObj.GetWorldExtends().y;

				this.Project.BaseArea.ScaleObject(xFactor, yFactor, 1.0);

				//addCross
				AddObject(ObjType.Cross, true, Path.Combine(config.InstallDir, "base", "fadenkreuz.cyg"));

				// remove measurements
				int count = p.MeasurementCount;
				// The count is fixed before the loop and index 0 is removed each time, since every
				// removal moves the remaining measurements down by one.
				for (int i = 0; i < count; i++)
				{
					p.RemoveMeasurement(0);
				}

				// Undo entries from the previous project refer to objects that no longer exist.
				ResetUndo();

				p.ShowAll();
				projectHasChanged = false;
				isInitialized = true;

				string appDir = Path.GetDirectoryName(config.AppDir);
				// The three scene bitmaps are named from resource strings and placed in the
				// directory that contains config.AppDir.
				this.Project.SceneBMP[0] = new SceneBitmap(Path.Combine(appDir, ResourceHelper.GetString("strPlan") + ".bmp"));
				this.Project.SceneBMP[1] = new SceneBitmap(Path.Combine(appDir, ResourceHelper.GetString("strCurView") + ".bmp"));
				this.Project.SceneBMP[2] = new SceneBitmap(Path.Combine(appDir, ResourceHelper.GetString("strSect") + ".bmp"));

				// paths[0] is passed as the root to the room creator, as it is to every scene
				// object AddObject creates.
				room = new RoomCreator(this, paths[0]);
				curWindow = null;
				movingWindow = false;
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
		}

		/// <summary>
		/// For undo/redo of a single window.
		/// </summary>
		public void MakeWinUndo(UndoType action, SceneWindow undoObj)
		{
			// Records a single undo entry for a window. Unlike MakeUndo it keeps no group count:
			// each call stores one entry, raises AddUndoEntry at once and ends with groupIndex
			// equal to unRedoSteps.
			UnRedoState state;
			UnRedoEventArgs args;

			// The new entry takes the slot at the cursor. With 5 entries of which 2 are undone,
			// unRedoSteps is 3: groupIndex becomes 3, entries 3 and 4 are dropped, ClearRedo is
			// raised, and the new entry becomes index 3.
			groupIndex = unRedoSteps++;
			if (qList.Count > groupIndex)
			{
				qList.RemoveRange(groupIndex, qList.Count - groupIndex);
				if (UnRedoChanged != null)
				{
					state = UnRedoState.ClearRedo;
					args = new UnRedoEventArgs(state);
					UnRedoChanged(this, args);
				}
			}
			// A window entry carries a unit scale vector as its data.
			qList.Add(new UnRedo(undoObj, action, new Vector3(1, 1, 1), this));
			UnRedo uR = qList[groupIndex];
			uR.UndoSelObj = markArray.Clone();
			uR.RedoSelObj = markArray.Clone();

			if (!CheckForChange())
			{
				return;
			}

			// With several objects marked, the entry counts as a group of that size, except for
			// Rotate and DeleteRow.
			if (markArray.Count > 1 && action != UndoType.Rotate && action != UndoType.DeleteRow)
			{
				uR.UndoCount = markArray.Count;
			}

			if (UnRedoChanged != null)
			{
				state = UnRedoState.AddUndoEntry;
				args = new UnRedoEventArgs(state);
				args.UnRedoInfo = uR.Name;
				UnRedoChanged(this, args);
			}
			groupIndex++;
		}

		/// <summary>
		/// For undo/redo of multiple objects.
		/// </summary>
		/// <param name="action">The UndoType</param>
		/// <param name="nData">The Data of the object after all action steps (not from inbetween steps!!)</param>
		/// <param name="undoObj">The object to which the action should be applied</param>
		/// <param name="undoSteps">The number of objects that should be undone at once.
		/// The next x undones in the backlist will be undone at once.</param>
		public void MakeUndo(UndoType action, object nData, SceneObject undoObj, int undoSteps)
		{
			// Records one entry of a group of undoSteps entries for one object; callers pass the
			// same undoSteps on each call of one action. A null object returns before any counter
			// changes, so that call does not count toward the group.
			if (undoObj == null)
			{
				return;
			}
			DoUndoPreProcessing(undoSteps);
			qList.Add(new UnRedo(undoObj, action, nData, this));
			UnRedo uR = qList[groupIndex];
			if (!CheckForChange())
			{
				return;
			}
			// Every entry of the group gets the same UndoCount. Undo reads the count of the entry
			// just below the cursor and reverts that many entries at once.
			uR.UndoCount = undoSteps;

			// AddUndoEntry goes out once per group, on its last entry. With undoSteps 3,
			// unRedoCount reaches 3 only on the third call, which raises the event and resets the
			// counter.
			if (unRedoCount == undoSteps)
			{
				if (UnRedoChanged != null)
				{
					UnRedoState state = UnRedoState.AddUndoEntry;
					UnRedoEventArgs args = new UnRedoEventArgs(state);
					args.UnRedoInfo = uR.Name;
					UnRedoChanged(this, args);
				}
				unRedoCount = 0;
			}

			// Leaves groupIndex one past the new entry, equal to unRedoSteps.
			groupIndex++;
		}

		/// <summary>
		/// Fitment variant. nData is stored through Convert.ToSingle, so it must be convertible to
		/// a float. The group size is taken from the marked count when more than one object is
		/// marked; undoSteps only decides when AddUndoEntry is raised.
		/// </summary>
		public void MakeUndo(UndoType action, object nData, SceneFitment UndoObj,
			bool bOnlyFitment, int undoSteps)
		{
			DoUndoPreProcessing(undoSteps);
			qList.Add(new UnRedo(UndoObj, action, Convert.ToSingle(nData)));
			UnRedo uR = qList[groupIndex];
			if (!CheckForChange())
			{
				return;
			}

			if (markArray.Count > 1)
			{
				uR.UndoCount = markArray.Count;
			}

			if (unRedoCount == undoSteps)
			{
				if (UnRedoChanged != null)
				{
					UnRedoState state = UnRedoState.AddUndoEntry;
					UnRedoEventArgs args = new UnRedoEventArgs(state);
					args.UnRedoInfo = uR.Name;
					UnRedoChanged(this, args);
				}
				unRedoCount = 0;
			}
			groupIndex++;
		}


		/// <summary>
		/// Marks the project as changed and stores two clones of the current selection in the entry
		/// at groupIndex, one to restore on undo and one on redo. Callers such as DragDrop and
		/// DeleteFitment overwrite RedoSelObj afterwards. It returns true in every case.
		/// </summary>
		private bool CheckForChange()
		{
			UnRedo uR = qList[groupIndex];
			projectHasChanged = true;
			uR.UndoSelObj = markArray.Clone();
			uR.RedoSelObj = markArray.Clone();
			return true;
		}

		/// <summary>
		/// Shared start of both MakeUndo overloads. It counts the call toward its group
		/// (unRedoCount never passes undoSteps), claims the slot at the cursor, and drops any redo
		/// tail, raising ClearRedo if there was one.
		/// </summary>
		private void DoUndoPreProcessing(int undoSteps)
		{
			if (undoSteps > unRedoCount)
			{
				unRedoCount++;
			}
			UnRedoState state;
			UnRedoEventArgs args;
			groupIndex = unRedoSteps++;
			if (qList.Count > groupIndex)
			{
				qList.RemoveRange(groupIndex, qList.Count - groupIndex);
				if (UnRedoChanged != null)
				{
					state = UnRedoState.ClearRedo;
					args = new UnRedoEventArgs(state);
					UnRedoChanged(this, args);
				}
			}
		}


		/// <summary>
		/// Registers a scene node as a project object of type nType. With objectName the node is
		/// loaded from that file; without it, the node the caller put in p.CurrentObject is used.
		/// Returns false when there is no node or when the type-specific step throws; in the second
		/// case the node's slot is freed again.
		/// </summary>
		public bool AddObject(ObjType nType, bool newObj = true, string objectName = null)
		{
			if (objectName != null)
			{
				// A load failure is only logged, and the method continues with whatever
				// p.CurrentObject holds.
				try
				{
					// load node from system
					p.CurrentObject = p.AddObject(objectName);
				}
				catch (Exception e)
				{
					Logging.Log(this, e);
				}
			}

			if (p.CurrentObject == null)
			{
				return false;
			}

			bool added = false;

			//search array til an empty element is found else add new
			int i = 0;
			// Freed slots are reused first, which keeps ids low. With SceneNodes [a, null, c], the
			// new node goes to index 1.
			for (; i < this.Project.SceneNodes.Count; i++)
			{
				if (this.Project.SceneNodes[i] == null)
				{
					this.Project.SceneNodes[i] = p.CurrentObject;
					added = true;
					break;
				}
			}
			if (!added)
			{
				try
				{
					this.Project.SceneNodes.Add(p.CurrentObject);
				}
				catch (Exception e)
				{
					Logging.Log(this, e);
				}
			}
			// When no free slot was found, the loop ended at the old count, which is the index
			// that Add just filled.
			curObjId = i;

			try
			{
				switch (nType)
				{
					case ObjType.BaseArea:
						{
							// Each type-specific object gets a GroupObjId equal to its list's
							// count before it is added, so the id is its index in that list.
							this.Project.BaseArea = new SceneFitment(curObjId, this.Project.Fitments.Count, false, p,
								paths[0], curDragFile);
							this.Project.Fitments.Add(this.Project.BaseArea);
							this.Project.BaseArea.Type = ObjType.BaseArea;
							curFitment = ConvFit(this.Project.Fitments.Count - 1);
							curFitment.SetExtend();
							curFitment.SetPosition();
							curFitment.Url = Path.Combine(config.InstallDir, "base", "flaeche.cyg");
							curFitment.Selectable = false;
							curFitment.ArtName = ResourceHelper.GetString("strBaseArea");
							curFitment.DisableSnapping();
							curObject = this.Project.BaseArea;
							this.Project.BaseArea.Moveable = true;
							this.Project.BaseArea.Moveable = false;
						}
						break;
					case ObjType.Cross:
						cross = new SceneObject(curObjId, nType, Manager.CrossID, p, paths[0], curDragFile);
						cross.Deleted = !config.CrossVisible; //set visibility
						cross.Moveable = true;
						// Moving by minus its own z puts the cross at height 0. It is then placed
						// on the base area's top, which is the area's centre z plus half its
						// height.
						cross.Move(0, 0, -cross.WorldPosition.z, true);
						cross.Show(false); //hide cross
						cross.PlaceVertical(this.Project.BaseArea.WorldPosition.z + this.Project.BaseArea.Size.z / 2.0, false);
						curObject = cross;
						break;

					case ObjType.Fitment:
						// With newObj false, the caller has already built curFitment
						// (StartCopyingFitment uses the copy constructor). The copy only receives
						// its new ids here, and FindData is skipped so it keeps the source's data.
						if (newObj)
						{
							curFitment = new SceneFitment(curObjId, this.Project.Fitments.Count, true, p, paths[0], curDragFile);
						}
						else
						{
							curFitment.ObjId = curObjId;
							curFitment.GroupObjId = this.Project.Fitments.Count;
						}
						this.Project.Fitments.Add(curFitment);
						if (newObj)
						{
							fitData.FindData(curDragFile, curFitment);
						}
						curObject = curFitment;
						break;

					case ObjType.Wall:
						// Walls come from InsertRoom, which sets currentWall and p.CurrentObject
						// beforehand. A failure is only logged, and curObject keeps its previous
						// value.
						try
						{
							currentWall.ObjId = curObjId;
							currentWall.GroupObjId = this.Project.Walls.Count;

							this.Project.Walls.Add(currentWall);
							curObject = currentWall;
						}
						catch (Exception e)
						{
							Logging.Log(this, "Error adding a wall to project", e, LoggingType.Debug);
						}
						break;

					// Floors come from the story built by InsertRoom. The Ceiling case below only
					// renumbers the curObject that the caller set.
					case ObjType.Floor:
						curObject = this.Project.Story.CurrentRoom.Floor;
						curObject.ObjId = curObjId;
						break;

					// The window is attached to currentWall, so that wall must have been set by
					// CheckHitOnWall beforehand. The window goes into both the project list and
					// the wall's own list.
					case ObjType.Window:
						SceneWindow hWin = new SceneWindow(
							curObjId,
							p,
							this.Project.Windows.Count,
							paths[0],
							currentWall,
							curDragFile);
						this.Project.Windows.Add(hWin);
						currentWall.Windows.Add(hWin);
						curWindow = hWin;
						curObject = curWindow;
						break;

					case ObjType.Ceiling:
						curObject.ObjId = curObjId;
						break;

					case ObjType.Group:
						curGroup = new SceneGroup(curObjId, this.Project.Groups.Count, true, p, paths[0], curDragFile);
						this.Project.Groups.Add(curGroup);
						curObject = curGroup;
						break;
				}

				// Keeps AllObjects aligned with SceneNodes: a reused id overwrites its old entry,
				// and a new id is appended.
				if (this.Project.AllObjects.Count < curObjId + 1)
				{
					this.Project.AllObjects.Add(curObject);
				}
				else
				{
					this.Project.AllObjects[curObjId] = curObject;
				}
				// Makes the new object current, which also sets curFitment, curWindow or curGroup
				// for its type.
				SetCurObj(curObject.ObjId);
			}
			catch (Exception e)
			{
				// Frees the slot so the node is not left under an id without a valid object.
				this.Project.SceneNodes[curObjId] = null;
				Logging.Log(this, "AddObject", e.Message, LoggingType.Debug);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Changes the base size; sizes equal to four decimals are ignored. The undo data and the
		/// scale are ratios: going from BaseX 10 to 12 scales x by 1.2. BaseX and BaseY are updated
		/// last, because the ratios need the old values.
		/// </summary>
		public void ScaleBaseArea(double x, double y)
		{
			if (Math.Round(x, 4) == Math.Round(this.Project.BaseX, 4) && Math.Round(y, 4) == Math.Round(this.Project.BaseY, 4))
			{
				return;
			}
			MakeUndo(UndoType.Resize, new Vector3(x / this.Project.BaseX, y / this.Project.BaseY, 1), (SceneObject)this.Project.BaseArea, 1);
			this.Project.BaseArea.ScaleObject(x / this.Project.BaseX, y / this.Project.BaseY, 1);

			this.Project.BaseX = x;
			this.Project.BaseY = y;
		}

		/// <summary>
		/// Is used if anything is marked and sets all the current objects
		/// variables... curFit, curID and some more
		/// </summary>
		private void SetCurObj()
		{
			// Makes the object behind p.CurrentObject current by finding its node GUID in
			// AllObjects. A node without an object throws in that lookup; the error is logged, the
			// node is deleted from the scene, and nothing else changes.
			try
			{
				curObject = this.Project.AllObjects.GetObject(this.Project.AllObjects.GetIdWithSceneNodeGuid(p.CurrentObject.GUID));
			}
			catch (Exception e)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Invalid object! It will be deleted now");
				
				Logging.Log(this, e);

				// Delete object
				p.DeleteObject(p.CurrentObject);

				return;
			}

			// The type pointers are cleared first, so only the one matching the new object stays
			// set.
			curFitment = null;
			curWindow = null;
			curGroup = null;

			curObjId = curObject.ObjId;
			curObjType = curObject.Type;

			switch (curObject.Type)
			{
				case ObjType.BaseArea:
					curFitment = (SceneFitment)this.Project.BaseArea;
					break;
				case ObjType.Fitment:
					curFitment = ConvFit(this.Project.Fitments.GetIdWithSceneNodeGuid(p.CurrentObject.GUID));
					// Remembers where the fitment stood when it was selected, as the start point
					// for later move deltas.
					oldPosition = new Vector3(curFitment.WorldPosition);
					break;
				case ObjType.Window:
					curWindow = ConvWin(this.Project.Windows.GetIdWithSceneNodeGuid(p.CurrentObject.GUID));
					break;
				case ObjType.Group:
					curGroup = this.Project.Groups[this.Project.Groups.GetIdWithSceneNodeGuid(p.CurrentObject.GUID)] as SceneGroup;
					curFitment = curGroup;
					break;
				// Walls, floors and other types do not become the target here: id 0 is made
				// current and curFitment points to the base area.
				default:
					SetCurObj(0);
					curFitment = (SceneFitment)this.Project.BaseArea;
					break;
			}
			// Updates the marks and raises SelectedTypeChanged for the new current object.
			RefreshView(true);
		}

		public IMaterial GlasMaterial
		{
			get { return mat; }
			set { mat = value; }
		}

		#region Public Properties

		public Configuration Config
		{
			get { return config; }
			set { config = value; }
		}

		public string[] Paths
		{
			get { return paths; }
			set { paths = value; }
		}

		public SceneFitment CurFitment
		{
			get { return curFitment; }
			set { curFitment = value; }
		}

		public SceneWindow CurWindow
		{
			get { return curWindow; }
			set { curWindow = value; }
		}

		public SceneObject CurObject
		{
			get { return curObject; }
			set { curObject = value; }
		}

		public string CurDragFile
		{
			get { return curDragFile; }
			set { curDragFile = value; }
		}

		public SceneObjectsArray MarkedObjects
		{
			get { return markArray; }
			set { markArray = value; }
		}

		public Project.Project Project { get; set; }

		public double[] Dimensions
		{
			get { return dims; }
			set { dims = value; }
		}

		public decimal[][] WallDimensions
		{
			get { return quantities; }
		}

		public bool PlaceObj
		{
			get { return placeObjOnArea; }
			set { placeObjOnArea = value; }
		}

		public bool Copying
		{
			get { return copying; }
			set { copying = value; }
		}

		public double WallOldAlpha
		{
			get { return oldMouseAlphaY; }
			set { oldMouseAlphaY = value; }
		}

		public double Factor
		{
			get { return config.Factor; }
			set { config.Factor = value; }
		}

		public bool MultiSelect
		{
			get { return prevSel; }
			set { prevSel = value; }
		}

		public bool ProjectChanged
		{
			get { return projectHasChanged; }
			set { projectHasChanged = value; }
		}

		public Axis RotationAxis
		{
			get { return rotationAxis; }
			set { rotationAxis = value; }
		}

		public UnRedo CurrentUnRedo
		{
			// Returns the last entry of qList regardless of the cursor. The List indexer throws
			// when the history is empty.
			get { return qList[qList.Count - 1]; }
		}

		public ObjType CurObjType
		{
			get { return curObjType; }
		}

		public bool DragMat
		{
			get { return dragMat; }
			set { dragMat = value; }
		}

		public bool DragTexture
		{
			get { return dragTexture; }
			set { dragTexture = value; }
		}

		public bool DragdisableZ
		{
			get { return dragDisableZ; }
			set { dragDisableZ = value; }
		}

		public SceneObjectsArray ClipboardObjects
		{
			get { return ringArray; }
		}

		public Vector3 OldPosition
		{
			get { return oldPosition; }
			set { oldPosition = value; }
		}

		public bool Dragging
		{
			get { return dragging; }
			set { dragging = value; }
		}

		public List<UnRedo> UnRedos
		{
			get { return qList; }
			set { qList = value; }
		}

		public ArrayList SelectedMeasure
		{
			get { return selectedMeasure; }
			set { selectedMeasure = value; }
		}

		public SceneObject Cross
		{
			get { return cross; }
		}

		public SceneGroup CurGroup
		{
			get { return curGroup; }
			set { curGroup = value; }
		}

		public bool SelectionEnabled
		{
			get { return isInitialized; }
			set
			{
				// Disabling clears the selection, makes id 0 current and freezes every node,
				// remembering those that were movable. Enabling restores movability only to those.
				if (!value)
				{
					lockedObjects.Clear();
					SetCurObj(0);
					UnMarkAllObjects();
					foreach (SceneObject sceneObject in this.Project.AllObjects)
					{
						if (sceneObject.SceneObj.Moveable)
						{
							lockedObjects.Add(sceneObject);
						}
						sceneObject.SceneObj.Moveable = false;
					}
				}
				else
				{
					foreach (SceneObject sceneObject in lockedObjects)
					{
						sceneObject.Moveable = true;
					}
				}

				isInitialized = value;
			}
		}

		public RoomCreator RoomData
		{
			get { return room; }
			set { room = value; }
		}

		public BrivelinPreview Preview
		{
			get { return p; }
		}

		public SceneWall CurrentWall
		{
			get { return currentWall; }
			set { currentWall = value; }
		}

		#endregion

		#region Public Methods

		public DataTable GetExportTable()
		{
			// Builds a new export table from the fitment list on every call.
			Export export = new Export(this.Project.Fitments);
			return export.ExportTable;
		}

		/// <summary>
		/// Removes the walls, windows and floors of the current room. Their AllObjects entries are
		/// flagged Deleted and their SceneNodes slots set to null rather than removed, so other ids
		/// stay valid and AddObject can reuse the freed slots.
		/// </summary>
		public void DeleteRoom()
		{
			if (0 == this.Project.Walls.Count)
			{
				return;
			}
			// The first wall's transparency is kept so InsertRoom can apply it to the next room's
			// walls.
			oldMouseAlphaY = ((SceneWall)this.Project.Walls[0]).GetAlpha();
			for (int i = 0; i < this.Project.Walls.Count; i++)
			{
				SceneWall scWl = ConvWall(i);
				this.Project.AllObjects.GetObject(scWl.ObjId).Deleted = true;
				scWl.Delete();
				this.Project.SceneNodes[scWl.ObjId] = null;
			}

			//remove all windows
			for (int i = 0; i < this.Project.Windows.Count; i++)
			{
				try
				{
					SceneWindow scWin = ConvWin(i);

					this.Project.AllObjects.GetObject(scWin.ObjId).Deleted = true;
					scWin.DeleteMe();
				}
				catch (Exception e)
				{
					if (Globals.IsDebug)
						MessageBox.Show("Löschen des Fensters fehlgeschlagen!");
					
					Logging.Log(this, e);
				}
			}

			// A current window now refers to a deleted object, so the base area becomes current
			// instead.
			if (curObject.Type == ObjType.Window)
			{
				SetCurObj(this.Project.BaseArea.ObjId);
			}

			// The list is cleared only after the wall loop, which reads the walls by index through
			// it.
			this.Project.Walls.Clear();

			//remove floor
			try
			{
				if (null != this.Project.Story && 0 < this.Project.Story.Rooms.Count)
				{
					foreach (SceneRoom sr in this.Project.Story.Rooms)
					{
						if (null != sr.Floor)
						{
							this.Project.AllObjects.GetObject(sr.Floor.ObjId).Deleted = true;
							sr.Floor.Delete();
							this.Project.SceneNodes[sr.Floor.ObjId] = null;
							sr.Floor = null;

							foreach (SceneCeiling ceiling in this.Project.Story.Ceilings)
							{
								ceiling.DeleteMe();

								// Only ids inside SceneNodes and above 0 are cleared, so slot 0 is
								// never touched here.
								if (ceiling.ObjId > 0 && ceiling.ObjId < this.Project.SceneNodes.Count)
								{
									this.Project.SceneNodes[ceiling.ObjId] = null;
								}
							}
						}
					}
				}
			}
			catch 
			{
				if (Globals.IsDebug)
					MessageBox.Show("Error deleting floor!");
				
				// After any failure in the floor step, a fresh RoomCreator replaces the old one.
				room = new RoomCreator(this, paths[0]);
			}
		}

		/// <summary>
		/// Adds a fitment from a file without dragging. It is placed at height 0, selected, and
		/// held in copy mode until the next click, when ObjectClicked commits it and records its
		/// undo entry.
		/// </summary>
		public void StartInsertingViewerFitment(string fileName)
		{
			if (fileName != null)
			{
				//needed for relocation
				curDragFile = fileName;
				// The clipboard is emptied so a later paste cannot mix with this insert.
				ringArray.Clear();

				AddObject(ObjType.Fitment, true, curDragFile);
				curFitment.PlaceVertical(0, false);
				p_SetCurSel();
				if (StartCopying != null)
					StartCopying(this, null);

				if (GetPosition != null)
					GetPosition(this, new EventArgs());

				fixHeightOnPaste = true;
			}
		}

		/// <summary>
		/// Starts a copy that follows the mouse. Each entry of the source list gets a new fitment:
		/// the anchor lands at the mouse point and every other copy keeps its offset from the
		/// anchor. The source is the clipboard for a paste, or else the selection, which then also
		/// becomes the clipboard. Any exception cancels the copy and removes the copies made so
		/// far.
		/// </summary>
		public void StartCopyingFitment(bool clipboard, Point mp)
		{
			try
			{
				findSnapPoint = false;
				copyToClipboard = clipboard;

				// A second start while a copy is running does nothing.
				if (copying)
				{
					return;
				}
				copying = true;
				copySourceObject = curFitment;
				selectionBeforeCopy = markArray.Clone();
				Vector3 copyStartPoint = p.MouseToWorld(mp.X, mp.Y, true);
				int n;
				Vector3 oldFitPos;
				SceneFitment tempCFit;
				if (copyToClipboard)
				{
					// The clipboard entry whose ObjId matches copyId gives the anchor position;
					// when no fitment is current, that entry also becomes the copy source. If the
					// entry is not found, or its position cannot be read, the origin is used as
					// the anchor.
					n = ringArray.Count;

					int i;
					for (i = 0; i < ringArray.Count; i++)
					{
						if (copyId == ((SceneFitment)ringArray[i]).ObjId)
						{
							if (null != copySourceObject) break;

							copySourceObject = ringArray.GetFitment(i);
							break;
						}
					}

					try
					{
						oldFitPos = ringArray.GetFitment(i).GetPosition();
					}
					catch
					{
						oldFitPos = new Vector3(0, 0, 0);
					}
				}
				else
				{
					n = markArray.Count;
					copyId = curFitment.ObjId;
					// Copying from the selection also fills the clipboard, so a later paste
					// repeats this copy.
					ringArray = markArray.Clone();
					oldFitPos = (Vector3)curFitment.GetPosition().Clone();
				}

				// Only fitment lists are copied here; window clipboards are placed through
				// CopyWindow.
				if (0 < ringArray.Count && ((SceneObject)ringArray[0]).Type != ObjType.Fitment)
				{
					copying = false;
					return;
				}
				if (StartCopying != null)
				{
					StartCopying(this, null);
				}

				UnMarkAllObjects();
				// Additive selection makes each copy's p_SetCurSel call add it to the marks
				// instead of replacing the previous copy.
				if (n > 1)
				{
					prevSel = true;
				}

				try
				{
					curFitment = (SceneFitment)ringArray[0];
				}
				catch
				{
					return;
				}


				for (int i = 0; i < n; i++)
				{
					// curFitment is set to a fresh copy before AddObject, so AddObject's newObj
					// false path registers the copy rather than loading a file.
					curFitment = new SceneFitment((SceneFitment)ringArray[i]);
					SceneFitment ringFit = (SceneFitment)ringArray[i];

					AddObject(ObjType.Fitment, false, null);

					tempCFit = (SceneFitment)ringArray[i];
					Vector3 tempFitPos = tempCFit.GetPosition();
					// Every copy first moves to the mouse point at its source's height. Copies of
					// fitments other than the source then shift by their offset from the anchor:
					// with the anchor at (2, 3), another fitment at (5, 3) and the mouse at (10,
					// 10), that copy ends at (13, 10).
					curFitment.MoveAbsolute(copyStartPoint.x,
						copyStartPoint.y,
						ringFit.WorldPosition.z,
						false);
					if (tempCFit.ObjId != copySourceObject.ObjId)
					{
						double distanceX = tempFitPos.x - oldFitPos.x;
						double distanceY = tempFitPos.y - oldFitPos.y;

						curFitment.Move(distanceX, distanceY, 0, false);
					}
					oldPosition = copyStartPoint;
					p_SetCurSel();
				}

				// The cross marks the paste point.
				cross.MoveAbsolute(copyStartPoint.x, copyStartPoint.y, cross.WorldPosition.z, false);
				cross.Show(true);
			}
			catch 
			{
				CancelCopying();
			}
		}

		/// <summary>
		/// Commits a running fitment copy. Each marked copy gets an Insert entry in one group sized
		/// by the marked count, with the clipboard as its undo selection and the copies as its redo
		/// selection. FixHeightAndPlaceObject settles the marked fitments, and the cross is hidden
		/// in every case.
		/// </summary>
		public void FinishCopyingFitment()
		{
			if (copying)
			{
				copying = false;
				if (FinishCopying != null) FinishCopying(this, new EventArgs());

				copyToClipboard = false;

				foreach (SceneFitment fitment in markArray)
				{
					MakeUndo(UndoType.Insert, 0, fitment, markArray.Count);
					qList[qList.Count - 1].UndoSelObj = ringArray;
					qList[qList.Count - 1].RedoSelObj = markArray;
					FixHeightAndPlaceObject();
				}
				RefreshView(false);
			}
			cross.Show(false);
		}

		/// <summary>
		/// Scales the fitment
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		public void ScaleFitment(double x, double y, double z)
		{
			// Inputs arrive in display units and are divided by Factor. With Factor 100, an input
			// of 250 becomes 2.5 before it is compared with RealSize.
			x /= Factor;
			y /= Factor;
			z /= Factor;


			// Rounding to four places treats a size that only differs from the fitment's own by
			// floating noise as unchanged, so no empty undo entry is made.
			if (Math.Round(x, 4) == Math.Round(curFitment.RealSize[0], 4) && Math.Round(y, 4) == Math.Round(curFitment.RealSize[1], 4) && Math.Round(z, 4) == Math.Round(curFitment.RealSize[2], 4))
			{
				return;
			}
			// The undo data and the scale are the ratios of the new size to the current real size
			// on each axis.
			MakeUndo(UndoType.Resize, new Vector3(x / curFitment.RealSize[0], y / curFitment.RealSize[1], z / curFitment.RealSize[2]), curFitment, 1);
			curFitment.ScaleObject(x / curFitment.RealSize[0], y / curFitment.RealSize[1], z / curFitment.RealSize[2]);
			p.Redraw();
		}

		/// <summary>
		/// Move fitments to wall with snapping
		/// </summary>
		/// <param name="dragWallNdx"></param>
		private void MoveToWall(SceneWall dragWallNdx)
		{
			// Snaps curFitment to the given wall, then applies the same shift to the other marked
			// fitments. With Shift held, each of them snaps to the wall on its own instead. Every
			// fitment gets a Move entry, grouped by the marked count, before it changes.
			if (curFitment == null)
			{
				return;
			}

			// The base area is normally immovable. It is unlocked for this call and locked again
			// at the end.
			if (curFitment == this.Project.BaseArea)
			{
				this.Project.BaseArea.Moveable = true;
			}
			MakeUndo(UndoType.Move, 0, curFitment, markArray.Count);

			// snap to wall -> returns shift to correct position in worldkoordinates
			Vector3 shift = curFitment.SnapToWall(dragWallNdx);

			if (markArray.Count > 1)
			{
				for (int i = 0; i < markArray.Count; i++)
				{
					SceneFitment markedFitment = markArray.GetFitment(i);
					if (markedFitment == curFitment)
					{
						continue;
					}
					MakeUndo(UndoType.Move, 0, markedFitment, markArray.Count);
					if (null == markedFitment)
					{
						continue;
					}
					// if shift pressed -> only snapping and no moving
					if (Control.ModifierKeys == Keys.Shift)
					{
						// With Shift alone, each fitment snaps separately instead of following the
						// first fitment's shift.
						markedFitment.SnapToWall(dragWallNdx);
					}
					else
					{
						markedFitment.Move(shift, true);
					}
				}
			}
			this.Project.BaseArea.Moveable = false;
			// The wall snap tool ends after one use.
			findSnapPoint = false;
		}

		internal void DragDrop(SceneWindow window, bool flag)
		{
			// Rebuilds the holes of the window's wall and reapplies the project's wall
			// transparency. Each window edit calls this after changing a window.
			room.ReplaceWallWithHoles(window.Wall);
			window.Wall.ChangeVisibility(this.Project.WallAlpha);
		}

		private void FixHeightAndPlaceObject()
		{
			// Settles every marked fitment after a move or copy. A fitment drops to height 0 only
			// when it neither snapped nor has force snapping; it is pushed inside the base area
			// when placeObjOnArea is set; then SetPosition commits its position.
			cross.Show(false);
			foreach (SceneFitment fitment in markArray)
			{
				if (!snapped && !forceSnapping)
				{
					fitment.PlaceVertical(0, false);
				}
				if (placeObjOnArea)
				{
					fitment.Move(fitment.ProofPosition(this.Project.BaseArea), false);
				}
				fitment.SetPosition();
			}
		}

		public void MoveArea(double x, double y)
		{
			// A zero delta records nothing. Otherwise one undo entry is made, and the area is
			// unlocked only for the move itself.
			if (x == 0 && y == 0)
			{
				return;
			}
			MakeUndo(UndoType.Move, 0, this.Project.BaseArea, 1);

			this.Project.BaseArea.Moveable = true;
			this.Project.BaseArea.Move(x, y, 0, true);
			this.Project.BaseArea.Moveable = false;
			p.Refresh();
		}

		public void MoveAreaAbsolute()
		{
			// Keeps the area's x and y, and sets its z from minus half its height plus a small
			// fixed offset.
			this.Project.BaseArea.Moveable = true;
			this.Project.BaseArea.MoveAbsolute(this.Project.BaseArea.WorldPosition.x, this.Project.BaseArea.WorldPosition.y, -this.Project.BaseArea.Size[2] / 2 + 0.003,
				true);
			this.Project.BaseArea.Moveable = false;
		}
		/// <summary>
		/// Make base plate visible
		/// </summary>
		/// <param name="visible"></param>
		/// <param name="enabled"></param>
		public void ShowBaseArea(bool visible, bool enabled, bool placeObject, bool projectChanged)
		{
			// The area is only hidden or shown. Placing objects on it is turned off while it is
			// hidden and set from placeObject while it is shown.
			this.Project.BaseArea.SceneObj.Visible = visible; //show scene obj
			if (!visible)
			{
				placeObjOnArea = false;
			}
			else
			{
				placeObjOnArea = placeObject;
			}
			p.Redraw();
		}
		
		/// <summary>
		/// Overload for compatibility with old versions
		/// </summary>
		/// <param name="visible"></param>
		/// <param name="enabled"></param>
		public void ShowBaseArea(bool visible, bool enabled)
		{
			// Keeps the current placeObjOnArea setting.
			ShowBaseArea(visible, enabled, placeObjOnArea, true);
		}

		public void ChangeMovability(bool moveable)
		{
			// Applies the movability to every marked fitment when a fitment is current, and to the
			// current group.
			if (curFitment != null)
			{
				for (int i = 0; i < markArray.Count; i++)
				{
					markArray.GetFitment(i).SetMoveAbility(moveable, false);
				}
			}

			if (curGroup != null)
			{
				curGroup.SetMoveAbility(moveable, false);
			}
		}

		public void RotateFixedAngle(float degree)
		{
			// Because first stays true through the loop, each marked fitment in turn becomes
			// curFitment, is rotated by degree about rotationAxis, and records a Rotate entry
			// grouped by the marked count. Afterwards curFitment is the last marked fitment.
			bool first = true;
			for (int i = 0; i < markArray.Count; i++)
			{
				if (i == 1 && !first)
				{
					break;
				}

				if (first)
				{
					curFitment = markArray.GetFitment(i);
				}
				try
				{
					curFitment.Rotate(degree, true, rotationAxis);
					if (first)
						MakeUndo(UndoType.Rotate, degree, curFitment, markArray.Count); // undo grouping only for the first
					else MakeUndo(UndoType.Rotate, degree, curFitment, 1); // others not!! otherwise to complicated
				}
				catch (Exception e)
				{
					if (Globals.IsDebug)
						MessageBox.Show("Error in function 'RotateFixedAngle'");

					Logging.Log(this, e);
				}
			}
		}
		/// <summary>
		/// Called if a new Object has been selcted
		/// and checks if multiselect is enabled or not
		/// </summary>
		private void p_SetCurSel()
		{
			// Brings markArray in line with the current object. A single selection clears the
			// marks first; walls and floors are never marked; a Ctrl toggle on a marked object
			// unmarks it; otherwise the object is highlighted and added once. SelectionChanged is
			// raised at the end.
			if (!prevSel && !toggleSelection)
			{
				UnMarkAllObjects();
			}
			// Before the project is set up nothing is marked, although a single selection has
			// already cleared the marks.
			if (!isInitialized)
			{
				return;
			}
			try
			{
				selectedNodeId = this.Project.AllObjects.GetObject(curObjId).SceneObj.GUID;
			}
			catch (Exception e)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Invalid  object");
				
				Logging.Log(this, e);
			}

			if (curObjType == ObjType.Wall || curObjType == ObjType.Floor)
			{
				return;
			}

			// A Ctrl toggle on an already marked object unmarks it, deselects its node, and
			// returns without raising SelectionChanged. An unmarked object falls through and is
			// added below.
			if (toggleSelection)
			{
				toggleSelection = false;
				for (int i = 0; i < markArray.Count; i++)
				{
					if (markArray.GetObject(i).ObjId == curObjId)
					{
						// The node is looked up among the fitments by the GUID stored above, so
						// this toggle applies to fitments.
						SceneFitment oldObj = (SceneFitment)this.Project.Fitments.GetObject(selectedNodeId);

						//this undeselects the object in the viewer!!!!
						oldObj.Select(false);

						markArray.RemoveAt(i);

						if (markArray.Count > 1)
						{
							prevSel = true;
						}
						return;
					}
				}
			}

			// Objects with ids at or below CrossID are not highlighted here.
			if (curObjId > CrossID)
			{
				if (curObject.Type == ObjType.Fitment || curObject.Type == ObjType.Group)
				{
					if (null == curFitment) return;
					curFitment.Select(true);
				}
				if (curObject.Type == ObjType.Window)
				{
					if (null == curWindow) return;
					curWindow.Select(true);
				}
			}

			//adds the object if allowed
			toggleSelection = false;
			// An object that is already marked is not added a second time.
			for (int i = 0; i < markArray.Count; i++)
			{
				if (markArray.GetObject(i).ObjId == curObjId)
				{
					return;
				}
			}

			// The base area is never marked.
			if (curObjId != this.Project.BaseArea.ObjId)
			{
				if (curObject.Type == ObjType.Fitment)
				{
					markArray.Add(curFitment);
				}
				if (curObject.Type == ObjType.Window)
				{
					markArray.Add(curWindow);
				}
				if (curObject.Type == ObjType.Group)
				{
					markArray.Add(curGroup);
				}
			}

			if (SelectionChanged != null)
			{
				SelectionChanged(this, null);
			}
		}

		/// <summary>
		/// Calculates the fitment dimensions
		/// depending on the factor on startup
		/// </summary>
		private void SetBaseAreaQuantities()
		{
			// Fills the placement quantities from the base size; column 0 of every row is BaseX.
			// With BaseX 8 and BaseY 6, quantities[1][2] is 4, quantities[1][3] is 2,
			// quantities[3][1] is 4.5 and quantities[5][1] is 3. The last row's other entries are
			// fixed values.
			for (int i = 0; i < quantities.Length; i++)
			{
				quantities[i][0] = (decimal)this.Project.BaseX;
			}
			quantities[0][1] = (decimal)this.Project.BaseY;
			quantities[1][2] = quantities[1][0] / 2;
			quantities[1][3] = quantities[0][0] / 4;
			quantities[1][1] = quantities[0][0];
			quantities[2][1] = quantities[1][3];
			quantities[2][2] = quantities[1][2];
			quantities[2][3] = quantities[1][1];
			quantities[3][1] = (decimal)this.Project.BaseY / 4 * 3;
			quantities[3][2] = quantities[1][2];
			quantities[3][3] = quantities[1][3];
			quantities[3][4] = quantities[1][3];
			quantities[3][5] = quantities[2][2];
			quantities[3][6] = quantities[2][2];
			quantities[3][7] = quantities[2][2];
			quantities[4][1] = quantities[0][1];
			quantities[4][2] = quantities[1][2];
			quantities[4][3] = quantities[1][3];
			quantities[4][4] = quantities[1][3];
			quantities[5][1] = (decimal)this.Project.BaseY / 2;
			quantities[5][2] = (decimal).6;
			quantities[5][3] = (decimal).8;
			quantities[5][4] = 2;
			quantities[5][5] = (decimal).6;
			quantities[5][6] = 1;
		}

		/// <summary>
		/// Creates a new window at the picked point of the current wall
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="mp"></param>
		private void CalcWindowPlacementOnWall(Vector3 pos, Point mp)
		{
			// Creates a window at the wall point under the mouse. The hit point and the wall's
			// outer and inner contours are rotated by the wall's angle, so both faces become lines
			// of constant y. A hit on either face moves half the wall thickness inward, to the
			// middle of the wall; a hit anywhere else adds no window.
			Vector3 vec = new Vector3();
			ISceneNode oPickedIntersect = null;
			ISceneNode oPickedSubIntersect = null;
			p.PickObject(mp.X, mp.Y, ref vec, ref oPickedSubIntersect, ref oPickedIntersect);
			Geo.ContourPoly wallOuter = new Geo.ContourPoly(currentWall.WallPoly.OuterPoly);
			currentWall.WallPoly.OuterPoly.IsPointInside(vec);
			// Rotating by 360 plus the wall rotation gives the same turn as the rotation alone.
			// The point is turned back later by the negated angle.
			wallOuter.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(360f + currentWall.Rotation));
			Geo.ContourPoly wallInner = new Geo.ContourPoly(currentWall.WallPoly.InnerPoly);
			wallInner.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(360f + currentWall.Rotation));
			vec.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(360f + currentWall.Rotation));

			// Rounding to four places before the three-place face comparisons keeps floating noise
			// from missing a face.
			Globals.Round4(vec);
			Globals.Round4(wallInner);
			Globals.Round4(wallOuter);
			
			// Half the distance between the two faces, taken from their first points. With the
			// inner face at y 0.24 and the outer face at 0, this is 0.12, so a hit on the inner
			// face at 0.24 moves to 0.12.
			double wallthickness = (wallInner.Points[0].y - wallOuter.Points[0].y) / 2;
			double yGlasPoint = Util.Round(vec.y, 3);

			if (yGlasPoint.Equals(Util.Round(wallInner.Points[0].y, 3)))
			{
				vec.Translate(0, -wallthickness, 0.0d);
			}
			else if (Util.Round(vec.y, 3).Equals(Util.Round(wallOuter.Points[0].y, 3)))
			{
				vec.Translate(0, wallthickness, 0.0d);
			}
			else
			{
				return;
			}

			// The wall is half transparent during placement. Its earlier transparency is kept for
			// InsertNewWindow or DeleteTempWindow to restore.
			oldMouseAlphaY = currentWall.GetAlpha();
			currentWall.ChangeVisibility(0.5);

			vec.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(-(360f + currentWall.Rotation)));

			AddObject(ObjType.Window, true, curDragFile);
			curWindow.MoveAbsolute(vec.x, vec.y, vec.z, true);

			// From here on, HandleNewWindow slides this window instead of creating another.
			buildWin = true;
			curWindow.SetPolys();
			curWindow.MoveWindow(curWindow.Position, curWindow.Position, false, true);
		}

		/// <summary>
		/// Called if a new window is placed to show that the wall can be glasHoled
		/// </summary>
		public void InsertNewWindow()
		{
			// Commits a placed window. The modes end even when there is no window. Otherwise the
			// position and polygons are set, the wall's holes are rebuilt, its transparency is
			// restored, an Insert entry is recorded, and the marks are cleared.
			prevSel = false;
			toggleSelection = false;
			placingWindow = false;
			buildWin = false;
			if (null == curWindow)
			{
				return;
			}
			curWindow.SetPosition();
			curWindow.SetPolys();
			DragDrop(curWindow, false);
			curWindow.Wall.ChangeVisibility(oldMouseAlphaY);
			MakeWinUndo(UndoType.Insert, curWindow);
			UnMarkAllObjects();
		}

		/// <summary>
		/// Attaches the moved window to its wall again
		/// </summary>
		private void AttachWinToWall()
		{
			// Reattaches a window that ObjectBeginMove detached. It rejoins its wall's window
			// list, and the wall's holes are rebuilt with the window in its new place.
			SceneWall theWall = GetWallById(curWindow.Wall.ObjId); //wall the window was pasted on
			curWindow.SetPosition();
			curWindow.Wall.ChangeVisibility(oldMouseAlphaY);
			movingWindow = false;
			theWall.Windows.Add(curWindow);
			DragDrop(curWindow, false);
		}

		public void ChangeWinSize(Axis axis, double newExt, double newExtZ, double xMove, double yMove, double zMove,
			SceneWindow theWindow)
		{
			// curWindow points to theWindow during the resize and is put back afterwards, so the
			// current window does not change.
			SceneWindow backUp = curWindow;
			curWindow = theWindow;
			theWindow.ChangeExtend(axis, newExt, newExtZ);
			theWindow.MoveAndReplace(xMove, yMove, 0, true);
			DragDrop(theWindow, false);
			curWindow = backUp;
		}

		/// <summary>
		/// Starts copying the current window or the window in the clipboard
		/// </summary>
		/// <param name="clipboard"></param>
		/// <param name="mp"></param>
		private void CopyWindow(bool clipboard, Point mp)
		{
			// Starts placing a copy of a window that follows the mouse along walls. The source is
			// the first clipboard entry, or the current window, which then becomes the only
			// clipboard entry. If no wall is under the mouse, the mode ends at once with a status
			// message.
			if (copying)
			{
				return;
			}
			findSnapPoint = false;
			copyToClipboard = clipboard;

			//if selection is made by using the toolstrip and no object has been selcted before
			if (!copyToClipboard && null == curWindow)
			{
				return;
			}

			SceneWindow newWin = curWindow; //for clipboard use
			copySourceObject = curObject;
			selectionBeforeCopy = markArray.Clone();
			copying = true;
			if (StartCopying != null)
			{
				StartCopying(this, null);
			}
			placingWindow = true;
			// With the type set to Window, the next click or paste goes to BuildWindow.
			curObjType = ObjType.Window;

			Vector3 mouseCoords = p.MouseToWorld(mp.X, mp.Y, true);
			if (copyToClipboard) // is object at clipboard?
			{
				newWin = (SceneWindow)ringArray[0];
				curDragFile = newWin.Url;
			}
			else
			{
				curDragFile = curWindow.Url;
				ringArray.Clear();
				ringArray.Add(curWindow);
			}

			// start placing object
			buildWin = false;
			// With buildWin false, HandleNewWindow creates the window on the wall under the mouse.
			if (!HandleNewWindow(mouseCoords, mp, true))
			{
				copying = false;
				if (FinishCopying != null)
					FinishCopying(this, new EventArgs());
				
				ChangeStatusText(ResourceHelper.GetString("strStatusTextNoWall"));
				placingWindow = false;
				return;
			}

			UnMarkAllObjects();
			ChangeStatusText(ResourceHelper.GetString("strClickInsertWindow"));
			curWindow.Select(true);
			markArray.Add(curWindow);

			// The copy takes the source's real size. Fixed-height windows also take the source's
			// height and material.
			curWindow.ScaleWindow(newWin.RealSize, true);
			if (curWindow.FixHeight)
			{
				curWindow.MoveAbsolute(
					curWindow.WorldPosition.x,
					curWindow.WorldPosition.y,
					newWin.GetSinglePos(2),
					true);
				curWindow.ChangeMaterial(newWin.Mat);
			}
		}

		/// <summary>
		/// Snap window on wall to place it
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="mp"></param>
		/// <param name="reCheck"></param>
		public bool HandleNewWindow(Vector3 pos, Point mp, bool reCheck)
		{
			// Places or moves the window being inserted. A wall must be under the mouse; while
			// placing, the last wall is kept instead. If a built window sits on a different wall
			// from the one now under the mouse, DragLeave removes it and placement restarts, so
			// the next step creates the window on the new wall.
			if (!CheckHitOnWall(mp, reCheck))
			{
				return false;
			}
			if (curWindow != null && currentWall != curWindow.Wall && placingWindow && buildWin)
			{
				DragLeave();
				placingWindow = true;
			}

			if (!buildWin)
			{
				CalcWindowPlacementOnWall(pos, mp);
			}
			//window has already been partially build, just move it locked to the mouse
			else
			{
				curWindow.MoveWindow(oldPosition, pos, false, true);
				if (SceneWindowChanged != null)
				{
					SceneWindowChanged(this, null);
				}
			}
			// The next call measures its delta from this position.
			oldPosition = curWindow != null ? new Vector3(curWindow.WorldPosition) : pos;

			return true;
		}

		private void BuildWindow()
		{
			// Ends a window copy by committing the window like a dropped one, then restores the
			// application name in the status text.
			if (!copying)
			{
				return;
			}
			copying = false;
			if (FinishCopying != null) FinishCopying(this, new EventArgs());

			InsertNewWindow();
			RefreshView(false);
			ChangeStatusText(config.AppName);
		}

		/// <summary>
		/// Deletes the current window with an undo entry
		/// </summary>
		private void DeleteWindow()
		{
			try
			{
				// The Delete entry is recorded before the window is removed, and the wall's holes
				// are rebuilt without it.
				MakeWinUndo(UndoType.Delete, curWindow);
				curWindow.Delete(false, false);
				DragDrop(curWindow, false);
			}
			catch (Exception e)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Error deleting window!!\n" + e.Message);

				Logging.Log(this, e);
			}

			if (SelectionChanged != null) SelectionChanged(this, new EventArgs());
		}

		/// <summary>
		/// Removes a window which has not been inserted yet
		/// </summary>
		private void DeleteTempWindow()
		{
			// Removes an uncommitted window everywhere it was registered: the wall's list, the
			// project window list (at GroupObjId), AllObjects, the marks, SceneNodes and the
			// scene. The wall's transparency is restored.
			if (null == curWindow)
			{
				return;
			}

			//delete window from wall window array....
			if (curWindow.Wall.Windows.Count > 0)
			{
				curWindow.Wall.DeleteWindow(curWindow.ObjId);
			}

			this.Project.Windows.RemoveAt(curWindow.GroupObjId);
			RemoveFromAllObjects(curWindow);
			markArray.Remove(curWindow);
			this.Project.SceneNodes[curWindow.ObjId] = null;

			//reset wall view
			curWindow.Wall.ChangeVisibility(oldMouseAlphaY);

			p.DeleteObject(curWindow.SceneObj);
			curWindow = null;
			placingWindow = false;
		}

		/// <summary>
		/// Change the background color
		/// </summary>
		public void ChangeBackGroundColor()
		{
			ChangeBackGroundColor(backgroundColorDay);
		}

		/// <summary>
		/// Moves the frame which is used for object snapping
		/// </summary>
		public void MoveFrame()
		{
			// The cross follows the current node in x and y only while it is visible. Its z comes
			// from the base area's extent.
			if (cross.SceneObj.Visible && p.CurrentObject != null)
			{
				cross.MoveAbsolute(p.CurrentObject.GetWorldPosition().x,
					p.CurrentObject.GetWorldPosition().y, 0 + 
					this.Project.BaseArea.SceneObj.GetWorldExtends().z, false);
			}
		}

		/// <summary>
		/// Copies the reference object's height to the selection, then ends the tool. Marked
		/// fitments get their bottoms onto the reference's VertPos; a current window instead moves
		/// so its bottom matches the reference's bottom. Each change gets a Move entry.
		/// </summary>
		public void ResetZPosition()
		{
			if (null == referenceObject)
			{
				return;
			}
			if (null != curFitment)
			{
				foreach (SceneFitment fitment in markArray)
				{
					MakeUndo(UndoType.Move, 0, fitment, markArray.Count);
					// The new centre is VertPos plus half the fitment's height. With VertPos 0.8
					// and a height of 0.4, the centre goes to 1.0.
					fitment.MoveAbsolute(
						fitment.WorldPosition.x,
						fitment.WorldPosition.y,
						referenceObject.VertPos + fitment.Size[2] / 2,
						true);
				}
			}
			else if (null != curWindow)
			{
				MakeUndo(UndoType.Move, 0, curWindow, 1);
				// The window moves by the difference between the bottoms. With the reference's
				// bottom at 1.0 and the window's at 0.9, it moves up by 0.1.
				curWindow.MoveAndReplace(
					0,
					0,
					referenceObject.WorldPosition.z - referenceObject.Size[2] / 2 -
						(curWindow.WorldPosition.z - curWindow.Size[2] / 2),
					true);
				DragDrop(curWindow, false);
			}
			copyHeight = false;
			// Highlight is called on the reference again, the same call GetObjectAtMouse made on
			// it.
			referenceObject.Highlight();
			referenceObject = null;
			if (StatusTextChanged != null)
			{
				StatusTextChanged(this, new StatusTextChangedEventArgs(config.AppName));
			}
			p.Redraw();
		}

		public void CopyRotation()
		{
			if (null == referenceObject)
			{
				return;
			}
			if (null != curFitment)
			{
				foreach (SceneFitment objFitment in markArray)
				{
					// Turns each marked fitment about z by its difference to the reference
					// rotation, so all end at the reference's angle: a reference at 90 and a
					// fitment at 30 give a 60-degree turn. Each turn gets a Rotate entry grouped
					// by the marked count.
					float degree = referenceObject.Rotation - objFitment.Rotation;
					objFitment.Rotate(degree, true, Axis.z);
					MakeUndo(UndoType.Rotate, degree, objFitment, markArray.Count);
				}
			}
			flipRotate = false;
			referenceObject.Highlight();
			referenceObject = null;
			if (StatusTextChanged != null)
			{
				StatusTextChanged(this, new StatusTextChangedEventArgs(config.AppName));
			}
			p.Redraw();
		}

		/// <summary>
		/// Chooses the reference for the height and rotation tools, unhighlighting the previous one
		/// first. The base area, types other than fitment and window, and objects already marked
		/// are not accepted. A pick is also rejected when the first marked object's type differs
		/// from the current object's.
		/// </summary>
		public void GetObjectAtMouse(Point mp)
		{
			ISceneNode oPickedIntersect = null;
			ISceneNode oPickedSubIntersect = null;
			Vector3 vec = default(Vector3);

			if (null != referenceObject)
				referenceObject.Highlight();

			referenceObject = null;
			p.PickObject(mp.X, mp.Y, ref vec, ref oPickedIntersect, ref oPickedSubIntersect);
			SceneObject obj = FindObject(oPickedIntersect, ObjType.All);

			if (null == obj)
			{
				return;
			}

			if (obj.Type != ObjType.BaseArea)
			{
				if (obj.Type == ObjType.Fitment || obj.Type == ObjType.Window)
				{
					foreach (SceneObject currentSceneObj in markArray)
					{
						if (currentSceneObj.ObjId == obj.ObjId)
						{
							return;
						}
					}

					if (((SceneObject)markArray[0]).Type != curObject.Type)
					{
						return;
					}

					obj.Highlight();
					referenceObject = obj;
				}
			}

			p.Redraw();
		}

		/// <summary>
		/// Finds the project object for a scene node by GUID in the list that matches the type; a
		/// lookup result of -1 means none and gives null. BaseArea returns the base area whatever
		/// the node. All also tries the node's parent, for picks that hit a child node.
		/// </summary>
		private SceneObject FindObject(ISceneNode scNode, ObjType type)
		{
			if (null == scNode)
			{
				return null;
			}
			switch (type)
			{
				case ObjType.BaseArea:
					return this.Project.BaseArea;
				case ObjType.Fitment:
					int fitsNdx = this.Project.Fitments.GetIdWithSceneNodeGuid(scNode.GUID);
					if (fitsNdx == -1)
					{
						return null;
					}
					return (SceneFitment)this.Project.Fitments[fitsNdx];
				case ObjType.Window:
					int winNdx = this.Project.Windows.GetIdWithSceneNodeGuid(scNode.GUID);
					if (winNdx == -1)
					{
						return null;
					}
					return (SceneWindow)this.Project.Windows[winNdx];
				case ObjType.Wall:
					int wallNdx = this.Project.Walls.GetIdWithSceneNodeGuid(scNode.GUID);
					if (wallNdx == -1)
					{
						return null;
					}
					return (SceneWall)this.Project.Walls[wallNdx];
				case ObjType.All:
					int index = this.Project.AllObjects.GetIdWithSceneNodeGuid(scNode.GUID);
					if (index != -1)
					{
						return (SceneObject)this.Project.AllObjects[index];
					}
					if (null != scNode.Parent)
					{
						index = this.Project.AllObjects.GetIdWithSceneNodeGuid(scNode.Parent.GUID);
						if (index != -1)
						{
							return (SceneObject)this.Project.AllObjects[index];
						}
					}
					return null;
				default:
					return null;
			}
		}

		/// <summary>
		/// Handles a left click, in this order: completing a rotation copy, committing a running
		/// copy, committing a viewer-inserted fitment, completing a height copy, clicks on the room
		/// solid, empty clicks (which select the base area), and finally selecting the clicked
		/// object. Any error makes the base area current.
		/// </summary>
		public void ObjectClicked(IObjectPickedEventArgs e)
		{
			if (!isInitialized)
				return;

			try
			{
				if (flipRotate && curObjType == ObjType.Fitment)
				{
					CopyRotation();
					return;
				}
				if (copying)
				{
					switch (curObjType)
					{
						case ObjType.Fitment:
							FinishCopyingFitment();
							break;
						case ObjType.Window:
							BuildWindow();
							break;
					}
					return;
				}
				// Commits the viewer-inserted fitment, then goes on to treat the click as a
				// selection.
				if (fixHeightOnPaste)
				{
					if (FinishCopying != null)
						FinishCopying(this, new EventArgs());

					fixHeightOnPaste = false;
					curFitment.PlaceVertical(0, false);
					curFitment.SetPosition();
					MakeUndo(UndoType.Insert, 0, curFitment, 1);
				}
				if (copyHeight)
				{
					ResetZPosition();
					return;
				}
				if (null != this.Project.Story && null != this.Project.Story.StorySolid)
				{
					// A click on the room solid. With the wall snap armed, the selection snaps to
					// the wall holding the hit sub node. Otherwise the base area becomes current,
					// unless Shift or Ctrl keeps the selection.
					if (e.TopNode != null && this.Project.Story.StorySolid.GUID == e.TopNode.GUID)
					{
						if (findSnapPoint)
						{
							MoveToWall((SceneWall)FindObject(e.SubNode.Parent, ObjType.Wall));
							return;
						}
						SetSelectionMode(Control.ModifierKeys);
						if (prevSel || toggleSelection)
						{
							return;
						}
						p.CurrentObject = this.Project.BaseArea.SceneObj;
						SetCurObj();
						return;
					}

					//nothing hit... therefore area hit
					if (null == e.TopNode)
					{
						p.CurrentObject = this.Project.BaseArea.SceneObj;
						SetCurObj();
						return;
					}
				}
				// When the current object is a window, the selection mode flags keep their values.
				if (curObject.Type != ObjType.Window) SetSelectionMode(Control.ModifierKeys);
				if (null != e.TopNode)
				{
					SceneObject oNodeObj = FindObject(e.TopNode, ObjType.All);
					if (null == oNodeObj)
					{
						//the node has no scene object, therefore it is removed
						p.DeleteObject(e.TopNode);
						// A picked node without a project object is removed from the scene, and id
						// 0 becomes current.
						SetCurObj(0);
						return;
					}

					// Windows do not join a multi-selection.
					if (oNodeObj.GetType() == typeof(SceneWindow))
					{
						if (prevSel || toggleSelection)
						{
							return;
						}
					}

					if (p.CurrentObject != e.TopNode || prevSel || toggleSelection)
					{
						p.CurrentObject = e.TopNode;
						// deselect fitment if its not needed than more: deselect it
						if (toggleSelection && markArray.Count == 1 && p.CurrentObject == curFitment.SceneObj)
						{
							// Ctrl-clicking the only marked fitment deselects it by making the
							// base area current.
							curFitment = (SceneFitment)this.Project.BaseArea;
							p.CurrentObject = this.Project.BaseArea.SceneObj;
							toggleSelection = false;
						}
					}
				}
				else
				{
					if (prevSel || toggleSelection)
					{
						return;
					}
					p.CurrentObject = this.Project.BaseArea.SceneObj;
				}
				SetCurObj();
			}
			catch (Exception ex)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Error selecting object: " + ex.Message);

				p.CurrentObject = this.Project.BaseArea.SceneObj;
				Logging.Log(this, ex);
				SetCurObj();
			}
		}

		/// <summary>
		/// Prepares a drag. With selection disabled, the grabbed node is frozen instead. Otherwise
		/// the grabbed node becomes current; walls and the base area are locked; a window is
		/// detached from its wall and made to follow the mouse; other objects show the cross. One
		/// Move entry per marked object is recorded before anything moves.
		/// </summary>
		public void ObjectBeginMove(IObjectPickedEventArgs e)
		{
			if (!isInitialized)
			{
				// moveBlocked tells ObjectEndMove to make the node movable again.
				if (null != e.TopNode && e.TopNode.Moveable)
				{
					e.TopNode.Moveable = false;
					moveBlocked = true;
				}
				return;
			}
			SetSelectionMode(Control.ModifierKeys);

			if (markArray.Count > 1)
				prevSel = true;

			if (toggleSelection)
				toggleSelection = false;

			if (e.TopNode != p.CurrentObject)
			{
				if (copyHeight || flipRotate)
				{
					ResetCopyTools();
				}
				// The copy tools are ended first, since their reference no longer matches the
				// grabbed object.
				SetCurObj(this.Project.AllObjects.GetIdWithSceneNodeGuid(e.TopNode.GUID));
				try
				{
					if (curObject.Type == ObjType.Wall)
					{
						SceneWall scWl = ConvWall(curObject.GroupObjId);
						scWl.Moveable = false;
					}
					if (curObject.Type == ObjType.BaseArea)
					{
						this.Project.BaseArea.Moveable = false;
					}
					p.CurrentObject = e.TopNode;
					if (!e.TopNode.Selected)
					{
						SetCurObj();
					}

				}
				catch (Exception ex)
				{ Logging.Log(this, ex); }
			}

			if (ObjType.Window == curObject.Type)
			{
				curWindow = ConvWin(((SceneObject)this.Project.AllObjects[curObjId]).GroupObjId); // BUT ONLY A WINDOW

				if (null != curWindow)
				{
					// The window leaves its wall's list and the holes are rebuilt without it while
					// it moves. AttachWinToWall restores both.
					curWindow.Wall.DeleteWindow(curWindow.ObjId);
					DragDrop(curWindow, false);
					oldMouseAlphaY = curWindow.Wall.GetAlpha();
					curWindow.Wall.ChangeVisibility(0.5);
					movingWindow = true;
					prevSel = false;
				}
			}
			else
			{
				cross.Show(true);
			}
			oldPosition = e.Position;

			curObjType = ((SceneObject)this.Project.AllObjects[curObjId]).Type;
			foreach (SceneObject obj in markArray)
			{
				// All entries share the marked count as their group size, so one undo reverts the
				// whole drag.
				MakeUndo(UndoType.Move, 0, obj, markArray.Count);
			}
			p_SetCurSel();
		}

		/// <summary>
		/// Resets the height and rotation copy tools
		/// </summary>
		private void ResetCopyTools()
		{
			copyHeight = false;
			flipRotate = false;
			if (referenceObject != null)
			{
				referenceObject.Highlight();
				referenceObject = null;
			}
		}

		/// <summary>
		/// Called on CTRL C keypress
		/// Copys the current object to the clipboard
		/// </summary>
		public void CopyObject(bool shortKeyPressed, Point mp)
		{
			// With shortKeyPressed, a copy of the selection starts at mp at once; otherwise the
			// selection is only stored in the clipboard. An empty selection or an active copy tool
			// does nothing, and a running copy is cancelled first.
			if (0 == markArray.Count)
			{
				return;
			}
			if (copyHeight || flipRotate)
			{
				return;
			}

			if (copying)
			{
				CancelCopying();
			}

			if (!copying && shortKeyPressed != false)
			{
				if (ObjType.Fitment == curObjType || ObjType.Group == curObjType)
				{
					StartCopyingFitment(false, mp);
					return;
				}
				if (curObjType == ObjType.Window)
				{
					CopyWindow(false, mp);
					return;
				}
			}
			else
			{
				ringArray = markArray.Clone();
			}
		}

		/// <summary>
		/// If copying was canceled
		/// </summary>
		public void CancelCopying()
		{
			// Ends a copy without committing it. Fitment copies are removed, an uncommitted window
			// is deleted, the selection from before the copy is restored and its first object
			// becomes current. Without a restored selection the base area becomes current, unless
			// a viewer-inserted fitment still waits for its click.
			copying = false;
			if (FinishCopying != null) FinishCopying(this, new EventArgs());

			copyToClipboard = false;
			switch (curObjType)
			{
				case ObjType.Fitment:
					// Copies are removed from the last marked to the first. They were appended in
					// that order, so each removal takes the current end of the fitment list and of
					// AllObjects; with copies at fitment indices 10, 11 and 12, index 12 goes
					// first.
					for (int i = markArray.Count - 1; i >= 0; i--)
					{
						curFitment = markArray.GetFitment(i);
						RemoveFitment();
					}
					break;
				case ObjType.Window:
					DeleteTempWindow();
					break;
			}
			markArray = selectionBeforeCopy.Clone(); // and mark it as selected
			if (markArray.Count > 1)
			{
				prevSel = true;
			}

			// always select last selected object as current object
			if (markArray.Count > 0)
			{
				// only fitment copying
				if (markArray.GetObject(0).Type == ObjType.Fitment)
				{
					foreach (SceneFitment fitment in markArray)
					{
						fitment.Select(true);
					}
					cross.Show(false);
				}
				// only window copying
				else if (markArray.GetObject(0).Type == ObjType.Window)
				{
					((SceneWindow)markArray[0]).Select(true);
					cross.Show(false);
				}
				SetCurObj(markArray.GetObject(0).ObjId);
			}
			else
			if (!fixHeightOnPaste)
			{
				SetCurObj(this.Project.BaseArea.ObjId);
			}
			if (SelectionChanged != null)
			{
				SelectionChanged(this, null);
			}
			RefreshView(true);
		}

		/// <summary>
		/// Marks all objects CTRL A
		/// </summary>
		public void SelectAll()
		{
			// Marks every fitment that is neither deleted nor the base area. Windows are not
			// included.
			markArray.Clear();
			// select all childs
			foreach (SceneFitment fitment in this.Project.Fitments)
			{
				if (!fitment.Deleted && fitment != this.Project.BaseArea)
				{
					fitment.Select(true);
					markArray.Add(fitment);
				}
			}
			if (markArray.Count > 1)
			{
				prevSel = true;
			}
			p.Redraw();
			p.Focus();
		}

		/// <summary>
		/// Copys the current selected object to the clipboard and
		/// then deletes it from the scene
		/// </summary>
		public void Cut()
		{
			// The selection goes to the clipboard and is then deleted with undo entries; the first
			// marked object's type decides between fitment and window deletion. An active copy
			// tool blocks it.
			if (copyHeight || flipRotate)
			{
				return;
			}

			if (0 == markArray.Count)
			{
				return;
			}

			ringArray = markArray.Clone();
			SceneObject obj = (SceneObject)markArray[0];
			if (obj.Type == ObjType.Fitment)
			{
				DeleteFitment();
			}
			else if (obj.Type == ObjType.Window)
			{
				DeleteWindow();
			}
			markArray.Clear();
		}

		/// <summary>
		/// Deletes the current selected object
		/// </summary>
		public void Delete()
		{
			if (copyHeight || flipRotate)
			{
				return;
			}

			// Groups are deleted through the fitment path, since a group is used as the current
			// fitment.
			if (curObjType == ObjType.Fitment || curObjType == ObjType.Group)
			{
				DeleteFitment();
			}
			if (curObjType == ObjType.Window)
			{
				DeleteWindow();
			}
		}

		/// <summary>
		/// Paste function CTRL V
		/// </summary>
		public void Paste(bool shortKeyPressed, Point mp)
		{
			// During a copy, a second paste commits it. With the shortcut, a copy of the clipboard
			// starts at mp. Otherwise the paste waits for MouseEnter. An empty clipboard or an
			// active copy tool does nothing.
			if (copyHeight || ringArray.Count == 0 || flipRotate)
			{
				return;
			}

			if (copying)
			{
				if (curObjType == ObjType.Fitment)
				{
					FinishCopyingFitment();
					return;
				}

				if (curObjType == ObjType.Window)
				{
					BuildWindow();
					return;
				}
			}
			else if (shortKeyPressed)
			{
				if (ringArray.GetObject(0).Type == ObjType.Fitment)
				{
					StartCopyingFitment(true, mp);
					return;
				}

				if (ringArray.GetObject(0).Type == ObjType.Window)
				{
					CopyWindow(true, mp);
				}
			}
			else
			{
				pendingPaste = true;
			}
		}

		/// <summary>
		/// Inserts a new room
		/// </summary>
		public void InsertRoom(RoomType roomType)
		{
			// Replaces any existing room. The room creator builds the story from dims and the base
			// area; then each wall, the floor and the ceiling are registered through AddObject,
			// with p.CurrentObject set first. The previously current object is restored by id and
			// undo history is cleared, so the room cannot be undone step by step.
			if (this.Project.Story != null)
			{
				DeleteRoom();
			}

			room = new RoomCreator(this, paths[0]);
			SceneObject tempObj = curObject;

			this.Project.Story = room.CreateRoom(roomType, dims, this.Project.BaseArea);

			if (null == this.Project.Story)
			{
				return;
			}
			foreach (SceneWall scWl in room.Walls)
			{
				if (null == scWl)
				{
					break;
				}
				currentWall = scWl;
				p.CurrentObject = scWl.SceneObj;
				AddObject(ObjType.Wall, true, null);
				// A saved transparency of exactly 1 is replaced by 0.5 before being applied to
				// each wall.
				if (oldMouseAlphaY == 1)
				{
					oldMouseAlphaY = 0.5;
				}
				scWl.ChangeVisibility(oldMouseAlphaY);
			}

			p.CurrentObject = this.Project.Story.CurrentRoom.Floor.SceneObj;
			curObject = this.Project.Story.CurrentRoom.Floor;
			AddObject(ObjType.Floor, true, null);
			this.Project.Story.CurrentRoom.Floor.HoleVisible = false;
			this.Project.Story.CurrentRoom.Floor.ObjId = curObjId;

			p.CurrentObject = room.Ceiling.SceneObj;
			// The Ceiling case of AddObject renumbers curObject, so curObject is set to the
			// ceiling first.
			curObject = room.Ceiling;
			AddObject(ObjType.Ceiling, true, null);
			SetCurObj(this.Project.BaseArea.ObjId);

			p.ShowAll();
			currentWall = null;
			SetCurObj(tempObj.ObjId);
			projectHasChanged = true;

			ResetUndo();
		}

		public void MoveWindowVertical(double move)
		{
			// Records the window's Move entry, moves it vertically by move, then rebuilds its
			// wall's holes.
			MakeWinUndo(UndoType.Move, curWindow);
			curWindow.MoveAndReplace(0, 0, move, true);
			DragDrop(curWindow, true);
		}

		public PlaceResult ChangeWinExtension(Axis axis, double newHeight, double newLength)
		{
			// The undo data are ratios to the window's real size: a length of 1.5 on a real x of
			// 1.2 gives 1.25, and the depth ratio is 1. The result is Ok in every case.
			MakeUndo(UndoType.Resize, new Vector3(newLength / curWindow.RealSize.x, 1, newHeight / curWindow.RealSize.z), curWindow,
				1);
			curWindow.ScaleWindow(new Vector3(newLength, curWindow.RealSize.y, newHeight), true);
			DragDrop(curWindow, true);

			return PlaceResult.Ok;
		}

		public void MoveWindowHorizontal(double x, bool b)
		{
			// Moves a window along its wall. x changes sign on a backward wall, and y follows the
			// wall's rise: x 0.5 on a backward wall with rise 2 gives a move of (-0.5, -1.0).
			MakeWinUndo(UndoType.Move, curWindow);
			x *= (curWindow.Wall.Direction == Direction.Backward ? -1 : 1);
			double y = x * curWindow.Wall.Rise;
			curWindow.MoveAndReplace(x, y, 0, true);
			DragDrop(curWindow, false);
		}

		public bool SaveProject()
		{
			// After saving, the first marked object, or the base area, is made current again and
			// the changed flag is cleared. The result is true in every case.
			this.Project.saveAll();
			if (MarkedObjects.Count > 0)
			{
				SetCurObj(((SceneObject)MarkedObjects[0]).ObjId);
			}
			else
			{
				SetCurObj(this.Project.BaseArea.ObjId);
			}
			ProjectChanged = false;
			return true;
		}

		public void LoadProject(string sFilename)
		{
			bool loaded = false;
			try
			{
				// NewProject clears the current project before the file is loaded into the fresh
				// one.
				NewProject();
				loaded = this.Project.loadAll(sFilename);
				SetCurObj(this.Project.BaseArea.ObjId);
				RefreshView(true);
			}
			finally
			{
				// This runs on success and on failure alike and reports which it was.
				if (LoadingFinished != null)
					LoadingFinished(this, new LoadingFinishedEventArgs(loaded ? LoadingFinishState.Ok : LoadingFinishState.Failure, ResourceHelper.GetString("rsProjectLoaded")));
			}
		}

		internal void SetProjectDimensions()
		{
			// Copies wall sizes into dims in display units. Entry i gets wall i's length times
			// Factor, and the last wall's depth and height go to entries 7 and 8. With Factor 100,
			// a wall 3.5 long gives 350.
			SceneWall scWll = null;

			for (int i = 0; i < this.Project.Walls.Count; i++)
			{
				scWll = this.Project.Walls[i] as SceneWall;
				if (scWll != null)
				{
					dims[i] = scWll.Length * Factor;
				}
			}

			if (scWll != null)
			{
				dims[7] = Math.Abs(scWll.Depth) * Factor;
				dims[8] = scWll.Size[2] * Factor;
			}
		}

		// reload fitment manager info and redraw viewer
		public void RefreshView(bool updateGUI)
		{
			// p_SetCurSel runs unless both additive and toggle selection are on.
			if (!prevSel || !toggleSelection)
			{
				p_SetCurSel();
			}
			if (updateGUI)
			{
				if (SelectedTypeChanged != null)
				{
					SelectedTypeChanged(this, new EventArgs());
				}
			}
			p.Redraw();
		}

		/// <summary>
		/// Returns the window of the current object
		/// </summary>
		/// <returns></returns>
		public SceneWindow SetCurrentWindow()
		{
			// Reads the Windows entry at the current object's GroupObjId, so it yields a window
			// only when the current object is one. An index out of range gives null.
			return ConvWin(((SceneObject)this.Project.AllObjects[curObjId]).GroupObjId);
		}

		/// <summary>
		/// Applies a dropped material or texture file to the part under the mouse. It finds the
		/// registered object for the picked sub node, makes it current and changes it according to
		/// its type with an undo entry, then makes the previous object current again.
		/// </summary>
		public void ChangeTexture(Point mp)
		{
			Vector3 vec = default(Vector3);
			ISceneNode oScNode = null;
			ISceneNode oSubScNode = null;
			SceneObject previousObject = curObject;
			p.PickObject(mp.X, mp.Y, ref vec, ref oScNode, ref oSubScNode);
			if (null == oSubScNode)
			{
				return;
			}
			ISceneNode oParentNode = oSubScNode.Parent;
			int tempIndex = 0;
			// A sub node with no parent, or whose parent is the room solid, is itself looked up.
			// For other nodes the parents are walked upward until one is found in AllObjects,
			// stopping at the room solid.
			if (null == oParentNode || (this.Project.Story != null && oParentNode == this.Project.Story.StorySolid))
			{
				tempIndex = this.Project.AllObjects.GetIdWithSceneNodeGuid(oSubScNode.GUID);
			}
			else
			{
				// adress standard object or the stairs object...
				while (oParentNode != null && (this.Project.Story == null || oParentNode != this.Project.Story.StorySolid))
				{
					tempIndex = this.Project.AllObjects.GetIdWithSceneNodeGuid(oParentNode.GUID);
					if (tempIndex != -1)
					{
						break;
					}

					oParentNode = oParentNode.Parent;
				}
			}

			// A failed lookup gives -1, which SetCurObj answers with false, ending the drop.
			if (!SetCurObj(tempIndex))
			{
				return;
			}
			curObject.GetSubIndicies(oSubScNode);
			SceneWall tempWall;

			SceneObject tempObj = null;

			// Fitments and the base area take a material here and a texture further below. Walls,
			// floors and ceilings take the material when one is dragged and the texture otherwise,
			// each with an undo entry, and return at once, leaving themselves current.
			switch (curObject.Type)
			{
				case ObjType.BaseArea:
				case ObjType.Fitment:

					tempObj = ConvFit(curObject.GroupObjId);
					tempObj.CurSub = oSubScNode;
					if (dragMat)
					{
						dragMat = false;
						MakeUndo(UndoType.ChangeMaterial, curDragFile, tempObj, 1);
						tempObj.ChangeMaterial(tempObj.CurSub, curDragFile);
					}
					break;

				case ObjType.Wall:
					tempWall = ConvWall(curObject.GroupObjId);
					tempWall.CurSub = oSubScNode;
					if (dragMat)
					{
						dragMat = false;
						MakeUndo(UndoType.ChangeMaterial, curDragFile, tempWall, 1);
						tempWall.ChangeMaterial(tempWall.CurSub, curDragFile);
					}
					else
					{
						dragTexture = false;
						MakeUndo(UndoType.ChangeTexture, curDragFile, tempWall, 1);
						tempWall.ChangeTexture(oSubScNode, curDragFile);
					}
					return;

				case ObjType.Floor:
					SceneFloor floor = curObject as SceneFloor;
					if (null != floor)
					{
						curObject.CurSub = oSubScNode;
						if (dragMat)
						{
							dragMat = false;
							MakeUndo(UndoType.ChangeMaterial, curDragFile, curObject, 1);
							floor.ChangeMaterial(curDragFile);
						}
						else
						{
							dragTexture = false;
							MakeUndo(UndoType.ChangeTexture, curDragFile, curObject, 1);
							floor.ChangeTexture(curDragFile);
						}
						return;
					}

					break;

				case ObjType.Ceiling:
					SceneCeiling ceiling = curObject as SceneCeiling;
					if (null != ceiling)
					{
						ceiling.CurSub = oSubScNode;
						if (dragMat)
						{
							dragMat = false;
							MakeUndo(UndoType.ChangeMaterial, curDragFile, curObject, 1);
							ceiling.SetMaterial(curDragFile);
						}
						else
						{
							dragTexture = false;
							MakeUndo(UndoType.ChangeTexture, curDragFile, ceiling, 1);
							ceiling.SetTexture(curDragFile);
						}
						return;
					}

					break;

				// Windows get the texture or material further below; only the texture change gets
				// an undo entry.
				case ObjType.Window:
					tempObj = ConvWin(curObject.GroupObjId);
					tempObj.CurSub = oSubScNode;
					break;
			}
			if (dragTexture)
			{
				dragTexture = false;
				try
				{
					MakeUndo(UndoType.ChangeTexture, curDragFile, tempObj, 1);
					if (tempObj != null)
						tempObj.ChangeTexture(tempObj.CurSub, curDragFile);
				}
				catch (Exception e)
				{
					if (Globals.IsDebug)
						MessageBox.Show(" Couldn't change Texture");

					Logging.Log(this, e);
				}
			}
			if (dragMat)
			{
				dragMat = false;
				try
				{
					if (tempObj != null)
						tempObj.ChangeMaterial(tempObj.CurSub, curDragFile);
				}
				catch (Exception e)
				{
					if (Globals.IsDebug)
						MessageBox.Show(" Couldn't change Texture");

					Logging.Log(this, e);
				}
			}

			// The object that was current before the drop becomes current again.
			SetCurObj(previousObject.ObjId);
		}

		/// <summary>
		/// Used to move the mouse icon with the 3D software mouse delta
		/// </summary>
		/// <param name="e"></param>
		public void ObjectMoved(IObjectPickedEventArgs e, Point point)
		{
			// Runs on each step of a drag. It keeps fixed-height fitments at their stored height,
			// lets the height follow the mouse when snapping is forced, moves the other marked
			// objects by the dragged fitment's x and y delta, and slides a moved window along its
			// wall. Otherwise the cross follows the object.
			if (!isInitialized)
				return;

			Vector3 mouseCoord = p.MouseToWorld(point.X, point.Y, p.CurrentObject, true);

			if (curFitment != null && curObject.FixHeight && curFitment.WorldPosition.z != curFitment.GetSinglePos(2))
			{
				curFitment.MoveAbsolute(e.Position.x, e.Position.y, curFitment.GetSinglePos(2), false);
			}
			if (forceSnapping && !dragDisableZ && curFitment != null && !curFitment.FixHeight)
			{
				curFitment.MoveAbsolute(CurFitment.WorldPosition.x, CurFitment.WorldPosition.y, mouseCoord[2] + CurFitment.SceneObj.GetWorldExtends().z / 2, false);
			}

			for (int i = 0; i < markArray.Count; i++)
			{
				if (((SceneObject)markArray[i]).SceneObj.GUID != e.TopNode.GUID)
				{
					SceneObject innerFitment = (SceneObject)markArray[i];

					// The other objects follow curFitment's x and y change since oldPosition.
					// Their z is set back to their stored position's height.
					innerFitment.Move(
						CurFitment.WorldPosition.x - oldPosition.x,
						CurFitment.WorldPosition.y - oldPosition.y,
						innerFitment.GetPosition().z - innerFitment.WorldPosition.z,
						false);
				}
			}

			if (movingWindow)
			{
				curWindow.MoveWindow(oldPosition, e.Position, false, false);
				oldPosition = new Vector3(curWindow.WorldPosition);

				if (SceneWindowChanged != null)
				{
					SceneWindowChanged(this, new EventArgs());
				}
			}
			else
			{
				MoveFrame();
			}

			// The next call measures its delta from here. The base area's position is never
			// stored.
			if (curFitment != null && curFitment != this.Project.BaseArea)
			{
				oldPosition = new Vector3(curFitment.WorldPosition);
			}
		}

		public void ChangeWallVisibility(double alpha)
		{
			// Stores the transparency and applies it to every wall, making each wall current in
			// turn, so the last wall ends up current.
			projectHasChanged = true;
			this.Project.WallAlpha = alpha;

			for (int i = 0; i < this.Project.Walls.Count; i++)
			{
				SceneWall scWl = (SceneWall)this.Project.Walls[i];
				SetCurObj(scWl.ObjId);
				scWl.ChangeVisibility(this.Project.WallAlpha);
			}
		}

		/// <summary>
		/// Checks if a wall is under the mouse and makes it the current wall
		/// </summary>
		private bool CheckHitOnWall(Point mp, bool reCheck)
		{
			// Finds the wall under the mouse as the parent of the picked sub node and makes it
			// currentWall. A picking error gives false. While a window is being placed, the last
			// wall counts as hit even when the mouse is off every wall.
			ISceneNode subNode = null;
			ISceneNode topNode = null;
			Vector3 hitPoint = default(Vector3);
			try
			{
				p.PickObject(mp.X, mp.Y, ref hitPoint, ref topNode, ref subNode);
			}
			catch
			{
				return false;
			}

			if (null != subNode && null != subNode.Parent)
			{
				SceneWall hitWall = ConvWall(this.Project.Walls.GetIdWithSceneNodeGuid(subNode.Parent.GUID));
				if (null != hitWall)
				{
					currentWall = hitWall;
					return true;
				}
			}

			if (placingWindow && null != currentWall)
			{
				return true;
			}
			currentWall = null;
			return false;
		}

		public void EditSnapPoints()
		{
			// Loads a hidden fresh copy of the current fitment's file, transfers snap points from
			// it to every fitment with the same Url, and then deletes the copy.
			ISceneNode temp = p.AddObject(curFitment.Url);
			temp.Visible = false;

			foreach (SceneFitment badFitment in this.Project.Fitments)
			{
				if (badFitment.Url == curFitment.Url)
				{
					badFitment.TransferSnapPoints(temp, badFitment.SceneObj);
				}
			}
			p.DeleteObject(temp);
		}

		internal void DisableAllMove(bool state)
		{
			// Resets the base area's z, takes BaseX and BaseY from its real extents, then shows or
			// hides it.
			this.Project.BaseArea.Moveable = true;
			this.Project.BaseArea.MoveAbsolute(this.Project.BaseArea.WorldPosition.x, this.Project.BaseArea.WorldPosition.y,
				-this.Project.BaseArea.Size[2] / 2 + 0.003, true);
			this.Project.BaseArea.Moveable = false;
			Vector3 extends = this.Project.BaseArea.SceneObj.GetWorldExtends();
			this.Project.BaseX = extends.x;
			this.Project.BaseY = extends.y;
			ShowBaseArea(state, false);
		}

		/// <summary>
		/// Used to reset undo infos
		/// </summary>
		public void ResetUndo()
		{
			// Replaces the history with an empty list, puts both counters at 0 and raises
			// ClearAll.
			qList = new List<UnRedo>();
			groupIndex = 0;
			unRedoSteps = 0;
			UnRedoState state = UnRedoState.ClearAll;
			UnRedoEventArgs args = new UnRedoEventArgs(state);
			if (UnRedoChanged != null)
				UnRedoChanged(this, args);
		}

		/// <summary>
		/// Focus viewer control if needed
		/// </summary>
		public void MouseEnter(Point mp)
		{
			// When the mouse enters the view, a running fitment copy is restarted at the mouse
			// position in the same clipboard mode. A window copy is restarted from the current
			// window. A pending paste starts here, with a window clipboard checked first.
			p.Focus(); // take focus of the viewer

			if (fixHeightOnPaste && GetPosition != null)
			{
				GetPosition(this, new EventArgs());
			}

			if (copying && curObjType == ObjType.Fitment)
			{
				bool whichClib = copyToClipboard;
				CancelCopying();
				StartCopyingFitment(whichClib, mp);
			}
			else if (copying && curObjType == ObjType.Window)
			{
				placingWindow = true;
				CopyWindow(false, mp);
			}

			if (pendingPaste)
			{
				pendingPaste = false;
				if (ringArray.GetWindow(0) != null)
				{
					CopyWindow(true, mp);
					return;
				}
				if (ringArray.GetFitment(0) != null)
				{
					StartCopyingFitment(true, mp);
				}
			}
		}

		public void GroupFitments(SceneObjectsArray selectedObjects)
		{
			// Builds a group node, registers it as a Group through AddObject, and moves each
			// selected fitment or group node under it. Selected nodes are reparented one by one
			// after the group exists.
			List<SceneFitment> objectsToRemove = new List<SceneFitment>();

			try
			{
				foreach (SceneObject child in selectedObjects)
				{
					if (child is SceneFitment || child is SceneGroup)
					{
						// remove the selected objects seperately from the viewer to avoid a kind of "takeover",
						// as the added object will be part of the node otherwise
						objectsToRemove.Add(child as SceneFitment);
					}
				}

				p.CurrentObject = (ISceneNode)p.CreateGroup();
				AddObject(ObjType.Group, true, null);

				for (int i = 0; i < objectsToRemove.Count; i++)
				{
					SceneFitment fitment = objectsToRemove[i];
					p.CurrentObject.AddChild(fitment.SceneObj);
					curGroup.Add(fitment);
				}

				curFitment = curGroup;
				curGroup.Select(true);
				p.Redraw();
			}
			catch (Exception ex)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Error GroupFitments: " + ex.Message);

				SetCurObj(this.Project.BaseArea.ObjId);
				Logging.Log(this, ex);
			}
		}

		public void UnGroup(bool creatUndo)
		{
			// Dissolves the current group. Each child is removed from it, returned to the scene
			// root, set back to its position and given the group's rotation; then the group node
			// is deleted and the group pointer cleared.
			if (creatUndo)
			{
				MakeUndo(UndoType.UnGroup, null, curGroup, 1);
			}
			while (curGroup.Fitments.Count > 0)
			{
				SceneFitment child = curGroup.Fitments[0];
				curGroup.Remove(child);
				//just in case pos is changed on removing
				p.Scene.AddObject(child.SceneObj);
				child.MoveAbsolute(child.Position, false);
				child.MoveAbsolute(child.Position, false);
				child.Rotate(curGroup.Rotation, false, Axis.z);
			}
			p.DeleteObject(curGroup.SceneObj);
			p.Refresh();
			curGroup = null;

			p.Redraw();

			if (creatUndo)
			{
				SetCurObj(0);
			}

			if (SelectionChanged != null)
			{
				SelectionChanged(this, null);
			}
		}

		public void DragLeave()
		{
			// Cleans up a drag that left the view. The dragged node is deleted unless a texture or
			// material is dragged, or a window is pending that has not yet been built. A built
			// window is removed as an uncommitted window, and all drag modes are reset.
			dragDisableZ = false;
			invalidDragFile = false;
			if (!dragTexture && !dragMat)
			{
				if (!placingWindow || buildWin)
				{
					p.DeleteObject(p.CurrentObject);
				}
			}

			// no window dropped because mouse left the view...
			if (placingWindow && buildWin)
			{
				DeleteTempWindow();
			}

			buildWin = false;
			placingWindow = false;
			dragTexture = false;
			cross.Show(false);
			dragMat = false;
			dragging = false;
		}

		/// <summary>
		/// Starts a drag from outside. It cancels copies and copy tools, reads the file path from
		/// the data, and sorts the file: images become a texture drop, .mat a material drop, files
		/// under the window folder start window placement, and anything else is loaded as a fitment
		/// node at the mouse.
		/// </summary>
		public void DragEnter(DragEventArgs e, Point mp)
		{
			p.Focus();

			forceSnapping = true;
			if (copying)
			{
				CancelCopying();
			}

			if (copyHeight || flipRotate)
			{
				ResetCopyTools();
			}

			snapped = false;
			// A drag that is already running ignores repeated enter events.
			if (dragging)
			{
				return;
			}
			curDragFile = (string)e.Data.GetData(typeof(string));

			if (!File.Exists(curDragFile))
			{
				invalidDragFile = true;
				return;
			}
			Vector3 mouseCoord = p.MouseToWorld(mp.X, mp.Y, true);


			string dragPath = Path.GetDirectoryName(curDragFile).ToLower();
			if (curDragFile.ToLower().EndsWith(".jpg") || curDragFile.ToLower().EndsWith(".bmp") || curDragFile.ToLower().EndsWith(".gif") || curDragFile.ToLower().EndsWith(".png"))
			{
				dragTexture = true;
				return;
			}
			if (curDragFile.ToLower().EndsWith(".mat"))
			{
				dragMat = true;
				return;
			}

			// Ctrl keeps the new fitment at the last marked fitment's height; Shift keeps the
			// current marks; Ctrl+Shift does both. The Shift part does not apply when the first
			// marked object is a window.
			if (markArray.Count > 0 && Control.ModifierKeys == Keys.Control)
			{
				dragDisableZ = true;
			}

			if (markArray.Count > 0 && Control.ModifierKeys == Keys.Shift && markArray.GetWindow(0) == null)
			{
				useDefaultZ = true;
			}
			if (markArray.Count > 0 && Control.ModifierKeys == (Keys.Control | Keys.Shift))
			{
				dragDisableZ = true;
				if (markArray.GetWindow(0) == null)
				{
					useDefaultZ = true;
				}
			}

			// Files under the folder formed from paths[0] and paths[4] are windows.
			string winPath = Path.Combine(paths[0], paths[4]).ToLower();
			if (dragPath.StartsWith(winPath))
			{
				currentWall = null;
				placingWindow = true;
				curObjType = ObjType.Window;
				useDefaultZ = false;
			}
			else
			{
				p.CurrentObject = p.AddObject(curDragFile);
				if (null == p.CurrentObject)
				{
					return;
				}
				p.CurrentObject.DefaultZ = p.CurrentObject.GetWorldExtends().z / 2;


				cross.Show(true);

				curObjType = ObjType.Fitment;
				p.CurrentObject.SnapSource = true;
				p.CurrentObject.SnapTarget = true;

				// The node is moved back to the origin first, so the later MoveBy puts it exactly
				// at mouseCoord.
				p.CurrentObject.TransformControl.MoveBy(p.CurrentObject.GetWorldPosition() * -1);

				if (dragDisableZ)
				{
					SceneObject preFitment = (SceneObject)markArray[markArray.Count - 1];
					if (preFitment.Type == ObjType.Fitment)
					{
						// Puts the new fitment's bottom at the previous fitment's VertPos. With
						// the node centred at the origin, this is VertPos plus half the height:
						// VertPos 0.7 and height 0.4 give 0.9.
						mouseCoord.z = preFitment.VertPos -
						               (p.CurrentObject.GetWorldPosition().z - p.CurrentObject.GetWorldExtends().z / 2);
					}
					else // window not supported
					{
						dragDisableZ = false;
					}
				}

				p.CurrentObject.TransformControl.MoveBy(mouseCoord);
				MoveFrame();
			}
			oldPosition = mouseCoord;
			dragging = true;
		}

		public void DragOver(Point mp)
		{
			// Moves the dragged item with the mouse: a window slides along walls through
			// HandleNewWindow, and a fitment node follows the mouse point with the cross beneath
			// it. The cross is hidden while the mouse is mapped and shown again afterwards, unless
			// a window is being placed.
			if (dragMat || dragTexture || invalidDragFile)
			{
				return;
			}

			if (config.CrossVisible)
			{
				cross.SceneObj.Visible = false;
			}
			Vector3 mouseCoord = p.MouseToWorld(mp.X, mp.Y, p.CurrentObject, true);

			if (config.CrossVisible && !placingWindow)
			{
				cross.SceneObj.Visible = true;
			}

			if (placingWindow)
			{
				HandleNewWindow(mouseCoord, mp, false);
			}
			else
			{
				if (dragDisableZ)
				{
					oldPosition.z = mouseCoord.z;
				}
				if (forceSnapping)
				{
					Vector3 temp = mouseCoord;
					temp[2] = temp[2] + p.CurrentObject.GetWorldExtends().z / 2;
					p.CurrentObject.TransformControl.MoveTo(mouseCoord[0], mouseCoord[1], mouseCoord[2]);
				}
				else
				{
					p.CurrentObject.TransformControl.MoveTo(mouseCoord);
				}
				p.CurrentObject.GetWorldPosition();
				cross.MoveAbsolute(mouseCoord.x, mouseCoord.y, this.Project.BaseArea.SceneObj.GetWorldExtends().z + 0.01, false);
				oldPosition = p.MouseToWorld(mp.X, mp.Y, true);
			}

			p.Redraw();
		}

		public void DragDrop(Point mp)
		{
			// Finishes a drop. Invalid files are ignored, textures and materials go to
			// ChangeTexture, and windows and fitments are inserted.
			dragging = false;
			if (invalidDragFile)
			{
				invalidDragFile = false;
				return;
			}

			if (dragTexture || dragMat)
			{
				ChangeTexture(mp);
				return;
			}

			if (curObjType == ObjType.Window)
			{
				InsertNewWindow();
			}
			else
			{
				InsertFitment();
			}
			// The entry just recorded gets the selection after the insert as its redo selection.
			qList[groupIndex - 1].RedoSelObj = markArray.Clone();
			p.Focus();

			dragDisableZ = false;
		}

		/// <summary>
		/// Called when moving an object has ended
		/// </summary>
		/// <param name="e"></param>
		public void ObjectEndMove(IObjectPickedEventArgs e)
		{
			// Ends a drag. A node frozen in ObjectBeginMove becomes movable again; a moved window
			// is reattached to its wall; the marked fitments are settled, keeping their height
			// when the drag snapped.
			if (moveBlocked && null != e.TopNode)
			{
				e.TopNode.Moveable = true;
			}
			moveBlocked = false;
			snapped = e.Snapped;
			if (BeforeUndo != null)
			{
				BeforeUndo(this, new EventArgs());
			}
			if (movingWindow)
			{
				AttachWinToWall();
			}
			else
			{
				FixHeightAndPlaceObject();
			}
			snapped = false;
		}

		/// <summary>
		/// Handles the right click event
		/// </summary>
		public void ObjectPicked(Point mp)
		{
			// On right click, the copy tools take their reference from the object under the mouse;
			// otherwise, when walls exist, the wall under the mouse becomes currentWall. During a
			// copy it does nothing.
			if (copying)
			{
				return;
			}

			if (copyHeight || flipRotate)
			{
				GetObjectAtMouse(mp);
				return;
			}

			if (null != this.Project.Walls && 0 < this.Project.Walls.Count)
			{
				CheckHitOnWall(mp, false);
			}
		}

		/// <summary>
		/// Function to rearrange the background color and synchron the viewers
		/// </summary>
		public void BKColorChanged()
		{
			//background is changed and but not yet repaint!!
			if (viewerLightIsSwitched)
			{
				return;
			}

			// Stores a background the user changed as the day or night color for the current mode.
			if (this.Project.IsNight)
			{
				backgroundColorNight = p.BackColor;
			}
			else
			{
				backgroundColorDay = p.BackColor;
			}
			projectHasChanged = true;
		}

		/// <summary>
		/// Used to deselect tools
		/// </summary>
		public string KeyDown(KeyEventArgs e)
		{
			// Handles editor keys and returns the status text to show, which is empty when nothing
			// changed. Escape ends copies and tools, D rotates by 90 (Ctrl+D arms or completes the
			// rotation copy), H arms or completes the height copy, W arms wall snapping, and R
			// applies the configured ray quality.
			string info = string.Empty;

			switch ((Keys)e.KeyValue)
			{
				case Keys.Escape:
					if (copying)
					{
						CancelCopying();
					}
					else if (fixHeightOnPaste)
					{
						if (FinishCopying != null) FinishCopying(this, new EventArgs());

						fixHeightOnPaste = false;
					}
					if (copyHeight || flipRotate)
					{
						ResetCopyTools();
					}
					if (findSnapPoint)
					{
						findSnapPoint = false;
					}
					info = config.AppName;
					break;
				
				case Keys.D: //turn by 90°

					if (Control.ModifierKeys == Keys.Control)
					{
						if (flipRotate)
						{
							CopyRotation();
						}
						else
						{
							flipRotate = true;
						}
						info = ResourceHelper.GetString("strFitRotation");
						break;
					}
					RotateFixedAngle(90);
					break;

				case Keys.H:
					if (copying || markArray.Count == 0)
					{
						break;
					}

					if (copyHeight)
					{
						ResetZPosition();
						break;
					}

					copyHeight = true;
					info = ResourceHelper.GetString("strCopyObjHeight");
					break;

				case Keys.P:
					// Available only in debug builds: saves the current fitment's node back to its
					// file after a confirmation.
					if (Globals.IsDebug && (null != curFitment || null != curWindow))
					{
						if (MessageBox.Show("Save Object ", "Save Object now?", MessageBoxButtons.YesNo) != DialogResult.Yes)
						{
							break;
						}
						bool erg = p.SaveObject(curFitment.SceneObj, curFitment.Url);
						MessageBox.Show(erg + " " + curFitment.Url);
					}
					break;

				case Keys.W:
					if (copying || copyHeight || curObject.Type == ObjType.Window || this.Project.Walls.Count < 1)
					{
						break;
					}

					info = ResourceHelper.GetString("strSnapWall");
					findSnapPoint = true;
					break;

				case Keys.R: //Change recursion depth
					p.RayAntialias = config.RtQuality;
					break;
			}
			return info;
		}

		public void DeleteMeasurement()
		{
			// Each removal moves the later measurements down by one, so every index is reduced by
			// the number already removed: selected indices [2, 5] remove 2 and then 4, which was
			// 5. This matches when selectedMeasure is in ascending order. All entries form one
			// undo group.
			int del = 0;
			for (int i = 0; i < selectedMeasure.Count; i++)
			{
				try
				{
					int selMeasure = Convert.ToInt32(selectedMeasure[i]);
					MakeUndo(UndoType.DeleteMeasure, selMeasure - del, this.Project.BaseArea, selectedMeasure.Count);
					qList[groupIndex - 1].UndoCount = selectedMeasure.Count;
					p.RemoveMeasurement(selMeasure - del);
					del++;
				}
				catch (Exception e)
				{
					if (Globals.IsDebug)
						MessageBox.Show(e.Message);

					Logging.Log(this, e);
				}
			}
		}

		/// <summary>
		/// Used for undo and redo to restore the current IDs
		/// </summary>
		/// <param name="index"></param>
		/// <param name="undo"></param>
		public void RestoreUnRedoSettings(int index, bool undo)
		{
			// After an undo or redo, restores the selection stored in the entry at index:
			// UndoSelObj when undoing, RedoSelObj when redoing. Fitments and windows are
			// reselected and the stored current object is made current. Moves and resizes of the
			// base area instead refresh the base size through DisableAllMove.
			UnRedo currentRedo = qList[index];
			bool baseAreaChanged = false;
			switch (currentRedo.Action)
			{
				case UndoType.Delete:
					if (currentRedo.UndoObj.Type == ObjType.Window)
					{
						// A deleted window's AllObjects entry gets its Window type back.
						this.Project.AllObjects.GetObject(currentRedo.UndoObj.ObjId).Type = ObjType.Window;
					}
					break;
				case UndoType.Resize:
				case UndoType.Move:
					baseAreaChanged = currentRedo.ObjId == this.Project.BaseArea.ObjId;
					break;
			}

			if (baseAreaChanged)
			{
				DisableAllMove(true);
			}
			else
			{
				UnMarkAllObjects();
				if (undo)
				{
					markArray = currentRedo.UndoSelObj;
				}
				else
				{
					markArray = currentRedo.RedoSelObj;
				}
				for (int j = 0; j < markArray.Count; j++)
				{
					if (((SceneObject)markArray[j]).Type == ObjType.Fitment)
					{
						SceneFitment markedFitment = markArray.GetFitment(j);
						markedFitment.Select(true);
						if (markedFitment == currentRedo.CurrentObject)
						{
							SetCurObj(markedFitment.ObjId);
						}
					}
					if (((SceneObject)markArray[j]).Type == ObjType.Window)
					{
						curWindow = (SceneWindow)markArray[j];
						SetCurObj(curWindow.ObjId);
						curWindow.Select(true);
						if (SceneWindowChanged != null)
						{
							SceneWindowChanged(this, new EventArgs());
						}
					}
				}
			}

			if (markArray.Count > 1)
			{
				prevSel = true;
			}
			// With nothing selected, the base area becomes the current fitment.
			if (markArray.Count == 0)
			{
				curObjType = ObjType.BaseArea;
				curWindow = null;
				curFitment = (SceneFitment)this.Project.BaseArea;
				curGroup = null;
			}
			p.Redraw();
		}

		public void Redo()
		{
			// Reapplies the whole group that starts at the cursor. With a 3-entry group at 4, 5
			// and 6 and unRedoSteps 4, entries 4, 5 and 6 are redone, unRedoSteps becomes 7, and
			// the selection comes from entry 6.
			if (unRedoSteps < groupIndex)
			{
				projectHasChanged = true;
				int undoCount = qList[unRedoSteps].UndoCount;
				for (int i = 0; i < undoCount; i++)
				{
					qList[unRedoSteps].Redo();
					unRedoSteps++;
					if (UnRedoChanged != null)
					{
						UnRedoChanged(this, new UnRedoEventArgs(UnRedoState.RedoDone));
					}
				}
				RestoreUnRedoSettings(unRedoSteps - 1, false);
			}
			RefreshView(true);
		}

		/// <summary>
		/// Called on CTRL+Z keypress
		/// </summary>
		public void Undo()
		{
			if (null != BeforeUndo)
			{
				// Special input boxes need to loose focus, to put
				// their changed data into the project
				BeforeUndo(this, new EventArgs());
			}

			// Reverts the group that ends just below the cursor. With unRedoSteps 7 and entry 6
			// holding UndoCount 3, entries 6, 5 and 4 are undone, unRedoSteps becomes 4, and the
			// selection comes from entry 4, the group's first.
			if (0 < unRedoSteps)
			{
				projectHasChanged = true;
				int undoCount = qList[unRedoSteps - 1].UndoCount;
				for (int i = 0; i < undoCount; i++)
				{
					unRedoSteps--;
					qList[unRedoSteps].Undo();
				}

				RestoreUnRedoSettings(unRedoSteps, true);

				UnRedoEventArgs args = new UnRedoEventArgs(UnRedoState.UndoDone);
				args.UnRedoInfo = qList[unRedoSteps].Name;
				UnRedoChanged(this, args);

				// recreate various stuff
				RefreshView(true);
			}
		}

		/// <summary>
		/// Move the objects which are being copied with the mouse
		/// </summary>
		public void MoveCopyingObject(Point mp)
		{
			// Moves the objects of a running copy with the mouse. A window slides along its wall.
			// Marked fitments move by the mouse's x and y delta, and only curFitment also follows
			// the height change when it is not fixed height.
			Vector3 mouseCoord = p.MouseToWorld(mp.X, mp.Y, p.CurrentObject, true);
			//just in case if window is pasted in two steps (vertical and horizontal)
			if (curObjType == ObjType.Window)
			{
				curWindow.MoveWindow(oldPosition, mouseCoord, false, true);
				p.Refresh();
				oldPosition = curWindow.WorldPosition;
				return;
			}

			//only fitments need this... windows are attached to the wall, therefore no height fix needed
			double distVert = 0;
			if (!curObject.FixHeight || curObjType == ObjType.Window)
			{
				distVert = mouseCoord.z - oldPosition.z;
			}
			if (curObjType == ObjType.Fitment)
			{
				for (int i = 0; i < MarkedObjects.Count; i++)
				{
					((SceneFitment)markArray[i]).Move(
						mouseCoord.x - oldPosition.x,
						mouseCoord.y - oldPosition.y,
						curFitment.Guid == ((SceneFitment)markArray[i]).Guid ? distVert : 0,
						false);
				}
				MoveFrame();
			}
			p.Redraw();
			oldPosition = p.MouseToWorld(mp.X, mp.Y, true);
		}

		public void MoveToMouse(Point mp)
		{
			// Moves the current fitment to the world point under the mouse.
			Vector3 mouseCoord = p.MouseToWorld(mp.X, mp.Y, true);
			curFitment.MoveAbsolute(mouseCoord, false);
		}

		/// <summary>
		/// Sets the selection mode depending on the pressed modifier keys
		/// </summary>
		/// <param name="keys"></param>
		private void SetSelectionMode(Keys keys)
		{
			// reset the operation used to decide how elements are selected
			prevSel = false;
			// Shift alone turns on additive selection and Ctrl alone turns on toggle selection,
			// but only when the current object is the base area, a fitment or a group. Other keys
			// or objects leave both modes off.
			toggleSelection = false;

			if (keys != Keys.Control && keys != Keys.Shift)
			{
				return;
			}
			switch (this.Project.AllObjects.GetObject(curObjId).Type)
			{
				case ObjType.BaseArea:
				case ObjType.Fitment:
					break;
				default:
					if (curObject.Type != ObjType.Group)
					{
						return;
					}
					break;
			}

			if (curObjType == ObjType.Window)
			{
				return;
			}

			if (keys == Keys.Shift)
			{
				prevSel = true;
			}
			else if (keys == Keys.Control)
			{
				toggleSelection = true;
			}
		}

		public void InsertFitment()
		{
			// Registers the dropped node, already held in p.CurrentObject, as a fitment. It keeps
			// the fitment inside the base area if required and drops it to height 0 when neither
			// Ctrl-drag nor force snapping applies or allowVerticalMove is set. It then commits
			// the position and records one Insert entry.
			AddObject(ObjType.Fitment, true, null);
			if (placeObjOnArea)
			{
				curFitment.Move(curFitment.ProofPosition(this.Project.BaseArea), false);
			}
			if (!dragDisableZ && !forceSnapping || allowVerticalMove)
			{
				curFitment.PlaceVertical(0, false);
			}
			allowVerticalMove = false;
			cross.Show(false);

			curFitment.SetPosition();

			//set undo infos and create a record
			MakeUndo(UndoType.Insert, 0, curFitment, 1);

			if (!useDefaultZ)
			{
				UnMarkAllObjects();
			}
			else
			{
				prevSel = true;
			}
		}

		public void MoveFitment(double x, double y, double z)
		{
			// Moves every marked fitment by the same delta in one undo group. VertPos follows the
			// z part, so the stored height matches. A zero delta does nothing.
			if (x == 0 && y == 0 && z == 0)
			{
				return;
			}
			for (int i = 0; i < markArray.Count; i++)
			{
				SceneFitment markedFitment = markArray.GetFitment(i);
				MakeUndo(UndoType.Move, null, markedFitment, markArray.Count);
				markedFitment.Move(x, y, z, false);
				markedFitment.VertPos += z;
				markedFitment.SetPosition();
				p.Refresh();
			}
		}

		/// <summary>
		/// Marks all objects as unselected
		/// </summary>
		public void UnMarkAllObjects()
		{
			// Deselects every live object whose node is selected and empties the marks. Errors on
			// single entries are logged and skipped.
			for (int i = 0; i < this.Project.AllObjects.Count; i++)
			{
				try
				{
					SceneObject currentObj = (SceneObject)this.Project.AllObjects[i];
					if (currentObj.Deleted)
					{
						continue;
					}
					if (currentObj.SceneObj != null && currentObj.SceneObj.Selected)
					{
						currentObj.Select(false);
					}
				}
				catch (Exception ex)
				{ Logging.Log(this, ex); }
			}
			markArray.Clear();

			p.Redraw();
		}

		/// <summary>
		/// Removes an object's entry from AllObjects when it is the last one. An entry in the middle
		/// is only marked deleted, so the objects after it keep the positions their ids index.
		/// </summary>
		private void RemoveFromAllObjects(SceneObject obj)
		{
			// With five objects, id 4 is removed, while id 2 is only flagged.
			if (obj.ObjId == this.Project.AllObjects.Count - 1)
			{
				this.Project.AllObjects.RemoveAt(obj.ObjId);
			}
			else
			{
				obj.Deleted = true;
			}
		}

		/// <summary>
		/// Removes the current fitment completely from the project and the scene
		/// </summary>
		private void RemoveFitment()
		{
			// Uses GroupObjId as the index into the fitment list, so the removal is correct only
			// while that id still matches the fitment's position.
			RemoveFromAllObjects(curFitment);
			this.Project.Fitments.RemoveAt(curFitment.GroupObjId);
			p.DeleteObject(curFitment.SceneObj);
			this.Project.SceneNodes[curFitment.ObjId] = null;
		}

		/// <summary>
		/// Function to delete a fitment
		/// </summary>
		private void DeleteFitment()
		{
			// Deletes the marked fitments one per pass, always taking the first mark. Each is
			// flagged Deleted rather than removed, so undo can bring it back. Each entry's redo
			// selection is the marks before that fitment was removed, and all entries share the
			// marked count as their group size.
			if (null == curFitment)
			{
				return;
			}

			int objCount = markArray.Count;
			for (int i = 0; i < objCount; i++)
			{
				curFitment = markArray.GetFitment(0);
				if (null == curFitment)
				{
					return;
				}
				curFitment.Deleted = true;
				SceneObjectsArray obj_array = markArray.Clone();
				MakeUndo(UndoType.Delete, 0, curFitment, objCount);

				markArray.RemoveAt(0);
				UnRedo lastUnRedo = qList[groupIndex - 1];
				lastUnRedo.RedoSelObj = obj_array.Clone();
				lastUnRedo.UndoCount = objCount;
				p.Redraw();
			}
		}

		/// <summary>
		/// Converts the ScneObj into a scenfitness
		/// </summary>
		/// <returns></returns>
		public SceneFitment ConvFit(int arrayIndex)
		{
			// Returns null for an index outside the fitment list instead of throwing.
			if (arrayIndex < 0 || arrayIndex >= this.Project.Fitments.Count)
			{
				return null;
			}
			return this.Project.Fitments.GetFitment(arrayIndex);
		}

		/// <summary>
		/// Converts the ScneObj into a scenwall
		/// </summary>
		/// <returns></returns>
		private SceneWall ConvWall(int arrayIndex)
		{
			if (arrayIndex < 0 || arrayIndex >= this.Project.Walls.Count)
			{
				return null;
			}
			return (SceneWall)this.Project.Walls[arrayIndex];
		}

		/// <summary>
		/// Converts the ScneObj into a scenwindow
		/// </summary>
		/// <returns></returns>
		public SceneWindow ConvWin(int arrayIndex)
		{
			if (arrayIndex < 0 || arrayIndex >= this.Project.Windows.Count)
			{
				return null;
			}
			return (SceneWindow)this.Project.Windows[arrayIndex];
		}

		public SceneWall GetWallById(int index)
		{
			// Looks up an object by id in AllObjects and returns its wall, or null when the object
			// is not a wall.
			SceneObject CurWallId = (SceneObject)this.Project.AllObjects[index];
			if (CurWallId.Type != ObjType.Wall)
			{
				return null;
			}
			return ConvWall(CurWallId.GroupObjId);
		}

		/// <summary>
		/// Mark the object in the viewer
		/// </summary>
		internal bool SetCurObj(int index)
		{
			// Makes the object with this id current. A negative id is treated as 0 and yields
			// false. If the node cannot be fetched, the base area node is used and false is
			// returned. An id past the end of AllObjects returns false without changing curObject.
			bool ret = true;

			if (index < 0)
			{
				ret = false;
				index = 0;
			}
			try
			{
				p.CurrentObject = this.Project.SceneNodes.GetNode(index);
			}
			catch (Exception ex)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Error in SetCurObj");

				p.CurrentObject = this.Project.BaseArea.SceneObj;
				ret = false;
				Logging.Log(this, ex);
			}
			curObjId = index;


			try
			{
				if (curObjId >= this.Project.AllObjects.Count)
				{
					return false;
				}

				//store last object if current selection is only a copy
				if (!copying)
				{
					// Outside a copy, the previous current object is kept as copySourceObject.
					copySourceObject = curObject;
				}

				curObject = (SceneObject)this.Project.AllObjects[curObjId];
				switch (curObject.Type)
				{
					case ObjType.Fitment:
						curFitment = ConvFit(curObject.GroupObjId);
						curWindow = null;
						curGroup = null;
						break; // fitment
					case ObjType.Window:
						curGroup = null;
						curFitment = null;
						curWindow = ConvWin(curObject.GroupObjId);
						break; // window
					case ObjType.Group:
						curWindow = null;
						curGroup = this.Project.Groups[curObject.GroupObjId] as SceneGroup;
						curFitment = curGroup;
						break; //group
					default:
						// For the base area, walls, floors and other types, curFitment points to
						// the base area while curWindow and curGroup keep their values.
						curFitment = (SceneFitment)this.Project.BaseArea;
						break;
				}
				curObjType = curObject.Type;
				selectedNodeId = curObject.SceneObj.GUID;
				if (SelectionChanged != null)
				{
					SelectionChanged(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				ret = false;
				Logging.Log(this, ex);
			}
			return ret;
		}

		/// <summary>
		/// Init the Project
		/// </summary>
		public void InitProject()
		{
			// Starts an empty project like NewProject but with fewer steps: day or night light and
			// background, cleared scene and measurements, the base area with its material and
			// texture, and the cross. It does not scale the base area or reset the room creator.
			this.Project = new Project.Project(this);
			curObjType = ObjType.None;
			DayNight(this.Project.IsNight);
			ChangeBackGroundColor(backgroundColorDay);
			markArray.Clear();
			copying = false;
			for (int i = 0; i < dims.Length; i++) //ensure snapping to win with workaround code resets with this...
			{
				dims[i] = 0.0d;
			}
			curObjType = ObjType.None;
			ResetUndo();
			try
			{
				p.ClearScene();
			}
			catch (Exception e)
			{
				if (Globals.IsDebug)
					MessageBox.Show("Error in CyVisu.dll");

				Logging.Log(this, e);
			}
			try
			{
				//baseArea
				string tempPath = Path.Combine(config.InstallDir, "base", "flaeche.cyg");
				AddObject(ObjType.BaseArea, true, tempPath);
				IMaterial newMat = RoomCreator.BaseMaterial(p.CreateMaterial());
				this.Project.BaseArea.SceneObj.GetChild(0).Material = newMat;
				this.Project.BaseArea.SceneObj.GetChild(0).Material.BaseTexture =
					p.LoadTexture(Path.Combine(config.InstallDir, "Logos", "Flaeche.png"));
			}
			catch
			{
				// If loading the base area object fails, the user gets a message and the project
				// continues without it.
				MessageBox.Show(ResourceHelper.GetString("msgNoBaseAreaObject"));
			}

			// remove measurements
			int count = p.MeasurementCount;
			for (int i = 0; i < count; i++)
			{
				p.RemoveMeasurement(0);
			}

			//cross
			AddObject(ObjType.Cross, true, Path.Combine(config.InstallDir, "base", "fadenkreuz.cyg"));
			SetCurObj(0);
			p.ShowAll();
		}

		/// <summary>
		/// Change the current editor point of view
		/// </summary>
		public Perspective ChangeView(double phi, double psi, double zoomFactor, bool showAll)
		{
			// Switches the camera. From any view other than the top view, the current angles and
			// zoom are saved and the new phi and psi applied. In the top view (psi 270 or phi
			// 180), the saved camera is restored whatever phi and psi were passed. The result is
			// D2 only for phi 180 with psi 270.
			Perspective perspective = Perspective.D3;

			if (showAll && zoomFactor == 1)
			{
				p.ShowAll();
			}
			else
			{
				p.Zoom = zoomFactor;
			}
			projectHasChanged = true;
			int tilt = (int)p.Camera.Psi;
			if (tilt != 270 && Math.Round(p.Camera.Phi, 0) != 180)
			{
				oldZoom = p.Zoom;
				oldPhi = p.Camera.Phi;
				oldPsi = p.Camera.Psi;
				p.Camera.Phi = phi;
				p.Camera.Psi = psi;
			}
			else
			{
				p.Camera.Phi = oldPhi;
				p.Camera.Psi = oldPsi;
				p.Enabled = true;
				p.PhiPsiLocked = false;
				p.Zoom = oldZoom;
			}

			if (phi == 180 && psi == 270)
			{
				perspective = Perspective.D2;
			}
			p.Redraw();

			return perspective;
		}

		/// <summary>
		/// Inverts day / night mode
		/// </summary>
		public void DayNight(bool isNight)
		{
			// Night turns the internal lights off, and the background follows the light state.
			this.Project.IsNight = isNight;
			p.InternalLightsOn = !isNight;
			if (!p.InternalLightsOn)
				ChangeBackGroundColor(backgroundColorNight);
			else
				ChangeBackGroundColor(backgroundColorDay);
		}

		public void ChangeBackGroundColor(Color color)
		{
			// Writes the color only in color background mode. viewerLightIsSwitched then tells
			// BKColorChanged that this change is not a user choice.
			viewerLightIsSwitched = false;

			if ( p.BackgroundMode == BackgroundMode.Color)
			{
				p.BackColor = color;
				viewerLightIsSwitched = true;
			}
		}

		/// <summary>
		/// Show or hide the ceilings
		/// </summary>
		public void ShowCeiling(bool visible)
		{
			// Expects a story to exist; every ceiling of the story is shown or hidden.
			foreach (SceneCeiling ceiling in this.Project.Story.Ceilings)
			{
				ceiling.SceneObj.Visible = visible;
			}
		}

		public void FinishRotation(float rotation)
		{
			// Records one Rotate entry per marked fitment or group after an interactive rotation,
			// grouped by the marked count.
			foreach (SceneObject item in markArray)
			{
				if (item is SceneFitment || item is SceneGroup)
				{
					MakeUndo(UndoType.Rotate, rotation, item, markArray.Count);
				}
			}
		}

		public void Rotate(float degree, bool b, Axis axis)
		{
			// Turns every marked fitment by degree about RotationAxis without recording undo;
			// FinishRotation records the entries.
			foreach (SceneFitment item in markArray)
			{
				item.Rotate(degree, true, RotationAxis);
			}
		}

		public void MirrorWindow(SceneWindow mirrorObject)
		{
			// Records the window's Mirror entry, mirrors it, and rebuilds its wall's holes.
			MakeWinUndo(UndoType.Mirror, mirrorObject);
			mirrorObject.Mirror();
			RoomData.ReplaceWallWithHoles(mirrorObject.Wall);
		}

		public void ChangeStatusText(string newText)
		{
			if (StatusTextChanged != null)
			{
				StatusTextChanged(this, new StatusTextChangedEventArgs(newText));
			}
		}
		#endregion
	}
}
