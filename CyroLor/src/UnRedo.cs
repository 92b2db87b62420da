/*
 * Records one undoable editing step on a scene object or fitment and replays it in either
 * direction. A constructor captures the state that the given UndoType needs from the object before
 * the edit. Undo, Redo and RedoWin then dispatch on that type to private helpers. Most helpers
 * swap rather than restore: they apply the stored value and keep the value they replaced, so
 * repeated calls alternate between two states and Undo and Redo can call the same helper. Name
 * builds a display label from the article name and the action, and the Manager is used for
 * DragDrop refreshes and for grouping.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.SceneObjects;

namespace CyroLor
{
    public class UnRedo
    {
        /// <summary>
        /// Set once per instance; every dispatch in Undo, Redo, RedoWin and Name switches on it. It
        /// keeps its default when the first constructor gets a null object.
        /// </summary>
        private readonly UndoType _action;
        /// <summary>
        /// Angle applied by coRotate; its sign flips before each use, so the first call rotates by
        /// minus the parsed value and the next call by plus it.
        /// </summary>
        private float _rotation;
        /// <summary>
        /// Two end points of the captured measurement, reset and passed to GetMeasurement by
        /// coRemoveMeasurement and handed back to AddMeasurement by coInsertMeasurement.
        /// </summary>
        private readonly Vector3[] _measurementPosition = new Vector3[2];
        /// <summary>
        /// Index of the captured measurement in the preview; coInsertMeasurement changes it to the
        /// index where the measurement is appended.
        /// </summary>
        private int _measurementId;
        private ISceneNode _measurementNode;
        private ISceneNode _measurementLine;
        /// <summary>
        /// Used as an amount rather than a previous price: Undo subtracts it and Redo adds it back.
        /// </summary>
        private readonly decimal _oldPrice;
        private readonly decimal _discount;
        /// <summary>
        /// Position that coMoveObject moves to next; after each move it holds the position left
        /// behind.
        /// </summary>
        private Vector3 _oldMove = new Vector3(0, 0, 0);
        /// <summary>
        /// Per-axis scale factor of the resize, used as a divisor on undo and as a multiplier on
        /// redo.
        /// </summary>
        private Vector3 _oldResize = new Vector3(0, 0, 0);
        private readonly Manager _manager;
        private ISceneNode _subObj;
        private SceneObjectsArray _undoSelObj = new SceneObjectsArray();
        private SceneObjectsArray _redoSelObj = new SceneObjectsArray();
        /// <summary>
        /// Settable through CurrentObject, while _undoObj stays fixed; Undo and Redo act on
        /// _undoObj.
        /// </summary>
        private SceneObject _sceneObj;
        /// <summary>
        /// For group actions this is replaced on each Undo or Redo, so UndoFitObj can return a
        /// different group afterwards.
        /// </summary>
        private SceneFitment _fitment;
        private int _subIndex;
        /// <summary>
        /// _newTexDir is the texture name that the next coChangeTexture(string) call applies; that
        /// call then stores here the name it replaced.
        /// </summary>
        private string _oldTexDir;
        private string _newTexDir;
        private readonly SceneObject _undoObj;
        /// <summary>
        /// Label prefix for Name; stays empty unless the object is a fitment, group, window or
        /// wall.
        /// </summary>
        private readonly string _artName = "";
        private SceneWindow _window;
        private IMaterial _oldMaterial;
        private string _preChangedMatName;
        private int _objId;
        /// <summary>
        /// Number of steps merged into this one; a value above 1 makes getArtName return a generic
        /// label.
        /// </summary>
        private int _undoCount = 1;


        /// <summary>
        /// Captures the before-state for the given action from sceneObj. nData is read only for
        /// Rotate (parsed as a float), Resize (a Vector3 factor) and the measurement actions (an
        /// int index). Failures during capture are logged and leave the step partly filled rather
        /// than throwing.
        /// </summary>
        public UnRedo(SceneObject sceneObj, UndoType action, object nData, Manager manager)
        {
            // With a null object nothing is set, so the step keeps default fields.
            if (sceneObj == null)
                return;

            // A SceneGroup is stored as a SceneFitment, which the assignment of a new SceneGroup
            // below also relies on.
            if (sceneObj is SceneFitment || sceneObj is SceneGroup)
            {
                _fitment = (SceneFitment)sceneObj;
                _artName = _fitment.ArtName;
            }

            // GetType equality matches the exact type only, so a subclass of SceneWindow or
            // SceneWall takes none of these branches.
            if (sceneObj.GetType() == typeof(SceneWindow))
            {
                _window = (SceneWindow)sceneObj;
                _artName = ResourceHelper.GetString("strWindow");
            }

            if (sceneObj.GetType() == typeof(SceneWall))
            {
                _artName = ResourceHelper.GetString("strWall");
            }

            _sceneObj = sceneObj;
            _undoObj = sceneObj;
            _objId = sceneObj.ObjId;
            _action = action;
            _manager = manager;

            try
            {
                switch (action)
                {
                    // Storing the current world position lets the first coMoveObject call return
                    // the object there.
                    case UndoType.Move:
                        _oldMove = new Vector3(UndoObj.WorldPosition);
                        break;
                    case UndoType.Rotate:
                        // TryParse reads the text with the current culture; on failure _rotation
                        // becomes 0, so the step rotates by nothing.
                        float.TryParse(nData.ToString(), out _rotation);
                        break;
                    case UndoType.ChangeTexture:
                        coChangeTexture(sceneObj);
                        break;
                    case UndoType.ChangeMaterial:
                        coChangeMaterial(sceneObj);
                        break;
                    case UndoType.InsertMeasure:
                        // For both measurement actions the measurement at nData is read, not
                        // removed; a negative nData selects the last one.
                        coRemoveMeasurement(sceneObj.Preview, (int)nData);
                        break;
                    case UndoType.DeleteMeasure:
                        coRemoveMeasurement(sceneObj.Preview, (int)nData);
                        break;
                    case UndoType.Resize:
                        _oldResize = new Vector3((Vector3)nData);
                        break;
                    case UndoType.UnGroup:
                        // UnGroup empties the group right after this step is made, so its members
                        // are kept in a fresh group for coRegroup, as coDeleteGroup does.
                        _fitment = new SceneGroup();
                        ((SceneGroup)_fitment).Fitments.AddRange(((SceneGroup)sceneObj).Fitments);
                        break;
                }
            }
            catch (Exception e)
            {
                // The message box appears only in debug builds; the Log call below runs in every
                // case because the if has no braces.
                if(Globals.IsDebug)
                System.Windows.Forms.MessageBox.Show("Undo init error", e.Message);
                Brivelin.CyUtil.Logging.Log(this, e);
            }

        }

        /// <summary>
        /// Second constructor for price and discount steps. It sets no scene object, Manager or
        /// object id, so only actions that use _fitment alone can be replayed from it.
        /// </summary>
        public UnRedo(SceneFitment cygObj, UndoType action, double nData)
        {
            _fitment = cygObj;
            _artName = _fitment.ArtName;
            _action = action;

            switch (action)
            {
                // If nData is 20 and the price is now 120, Undo gives 100 and Redo gives 120
                // again.
                case UndoType.ChangePrice:
                    _oldPrice = (decimal)nData;
                    break;
                case UndoType.ChangeDiscount:
                    _discount = (decimal)nData;
                    break;
            }
        }
        

        /// <summary>
        /// Reverses the step; any exception is shown in debug builds and logged otherwise, so it
        /// does not reach the caller.
        /// </summary>
        public void Undo()
        {
            try
            {
                switch (_action)
                {
                    case UndoType.Insert:
                        // Windows are removed through their own Delete and then refreshed by the
                        // Manager with DragDrop; other objects are only flagged deleted by
                        // coRemove.
                        if (UndoObj.GetType() == typeof(SceneWindow))
                        {
                            _window.Delete(false, false);
                            _manager.DragDrop(_window, false);
                        }
                        else
                        {
                            coRemove();
                        }
                        break;

                    case UndoType.Delete:
                        if (UndoObj.GetType() == typeof(SceneWindow))
                        {
                            _window.Insert();
                            _manager.DragDrop(_window, false);
                        }
                        else
                        {
                            _fitment.Deleted = false;
                        }
                        break;

                    case UndoType.Move:
                        // coMoveWindow and coMoveObject swap positions, so the same call serves
                        // Undo and Redo.
                        if (UndoObj.GetType() == typeof(SceneWindow))
                        {
                            coMoveWindow();
                        }
                        else
                        {
                            coMoveObject(UndoObj);
                        }
                        break;

                    case UndoType.Rotate:
                        coRotate(UndoObj);
                        break;

                    case UndoType.Resize:
                        if (UndoObj.GetType() == typeof(SceneWindow))
                        {
                            // With a factor of 2 on x and a RealSize.x of 200, undo scales to 100
                            // and Redo back to 200; y is left unchanged.
                            _window.ScaleWindow(new Vector3(_window.RealSize.x / _oldResize.x, _window.RealSize.y,
                                                                   _window.RealSize.z / _oldResize.z), true);
                            coUpdateAmount();
                        }
                        else
                        {
                            coResize(UndoObj);
                        }
                        break;

                    case UndoType.ChangeTexture:
                        coChangeTexture(_newTexDir);

                        break;

                    case UndoType.ChangeMaterial:
                        coChangeMaterial();
                        break;
                    case UndoType.DeleteRow:
                        // Toggling is its own inverse, so Redo's delRow restores the same state.
                        _fitment.LetExport = !_fitment.LetExport;
                        break;
                    case UndoType.InsertMeasure:
                        // Any pending measurement pick is cancelled before the list is changed.
                        UndoObj.Preview.CancelPickMeasurement();
                        UndoObj.Preview.RemoveMeasurement(_measurementId);
                        break;

                    case UndoType.DeleteMeasure:
                        UndoObj.Preview.CancelPickMeasurement();
                        coInsertMeasurement(UndoObj.Preview);
                        break;

                    case UndoType.ChangePrice:
                        _fitment.Price -= _oldPrice;
                        break;

                    case UndoType.ChangeDiscount:
                        _fitment.Discount -= _discount;
                        break;
                    case UndoType.CreateGroup:
                        // Group actions alternate between coDeleteGroup and coRegroup, each
                        // leaving in _fitment what the other needs.
                        coDeleteGroup();
                        break;
                    case UndoType.UnGroup:
                        coRegroup();
                        break;
                    case UndoType.Mirror:
                        // Mirror is applied again to reverse itself and reads _window, so the step
                        // has to be for a SceneWindow.
                        _window.Mirror();
                        break;
                }
            }
            catch (Exception e)
            {
                if (Globals.IsDebug)
				{
                    System.Windows.Forms.MessageBox.Show("Undo() Error: " + e.Message);
				}
				else
				{
                    Brivelin.CyUtil.Logging.Log(this, e);
				}
            }
        }


        /// <summary>
        /// Reapplies the step; unlike Undo it has no exception handler, so failures reach the
        /// caller.
        /// </summary>
        public void Redo()
        {
            switch (_action)
            {
                case UndoType.Insert:
                    if (UndoObj.GetType() == typeof(SceneWindow))
                    {
                        _window.Insert();
                        _manager.DragDrop(_window, true);
                    }
                    else
                    {
                        _fitment.Deleted = false;
                    }
                    break;

                case UndoType.Delete:
                    if (UndoObj.GetType() == typeof(SceneWindow))
                    {
                        _window.Delete(false, false);
                        _manager.DragDrop(_window, false);
                    }
                    else
                    {
                        UndoObj.Deleted = true;
                    }
                    break;

                case UndoType.Move:
                    if (UndoObj.GetType() == typeof(SceneWindow))
                    {
                        coMoveWindow();
                    }
                    else
                    {
                        coMoveObject(UndoObj);
                    }
                    break;

                case UndoType.Rotate:
                    coRotate(UndoObj);
                    break;

                case UndoType.Resize:
                    if (UndoObj.GetType() == typeof(SceneWindow))
                    {
                        _window.ScaleWindow(new Vector3(_window.RealSize.x * _oldResize.x, _window.RealSize.y,
                                                               _window.RealSize.z * _oldResize.z), true);
                        coUpdateAmount();
                    }
                    else
                    {
                        // The non-window redo scales by the factor itself, the inverse of
                        // coResize.
                        UndoObj.ScaleObject(_oldResize);
                    }
                    break;

                case UndoType.ChangeTexture:
                    coChangeTexture(_newTexDir);
                    break;

                case UndoType.ChangeMaterial:
                    coChangeMaterial();
                    break;
                case UndoType.DeleteRow:
                    delRow(_fitment);
                    break;
                case UndoType.InsertMeasure:
                    // The measurement is appended, and _measurementId moves to its new index for a
                    // later Undo.
                    coInsertMeasurement(UndoObj.Preview);
                    break;
                case UndoType.DeleteMeasure:
                    UndoObj.Preview.RemoveMeasurement(_measurementId);
                    break;
                case UndoType.ChangePrice:
                    _fitment.Price += _oldPrice;
                    break;
                case UndoType.ChangeDiscount:
                    _fitment.Discount += _discount;
                    break;
                case UndoType.Mirror:
                    _window.Mirror();
                    break;
                case UndoType.CreateGroup:
                    coRegroup();
                    break;
                case UndoType.UnGroup:
                    coDeleteGroup();
                    break;
            }
        }

        /// <summary>
        /// Dissolves the group held in _fitment through the Manager, after making it the Manager's
        /// current group. Its members are first copied into a fresh SceneGroup, which is stored in
        /// _fitment so coRegroup can rebuild them. If _fitment is not a group, CurGroup is set to
        /// null and nothing else happens.
        /// </summary>
        private void coDeleteGroup()
        {
            _manager.CurGroup = _fitment as SceneGroup;
            if (_manager.CurGroup == null)
                return;

            var newObj = new SceneGroup();
            
            foreach (var frm in _manager.CurGroup.Fitments)
            {
                newObj.Fitments.Add(frm);
            }

            _manager.UnGroup(false);
            _fitment = newObj;
        }

        /// <summary>
        /// Builds a new group from the members kept in _fitment and then stores the Manager's
        /// current group, so a later coDeleteGroup dissolves that new group. Returns without change
        /// when _fitment is not a group.
        /// </summary>
        private void coRegroup()
        {
            var group = _fitment as SceneGroup;

            if(group == null)
                return;

            var sceneObjs = new SceneObjectsArray();

            foreach (var frm in group.Fitments)
            {
                sceneObjs.Add(frm);
            }

            _manager.GroupFitments(sceneObjs);
            _fitment = _manager.CurGroup;
        }
        


        /// <summary>
        /// Variant of Redo that flags, moves or rescales UndoObj directly and then calls
        /// ChangeVisibility(0) on the wall of _window. That last call runs for every action,
        /// including those with no case here, so _window must be set.
        /// </summary>
        public void RedoWin()
        {

            switch (_action)
            {
                case UndoType.Insert:
                    UndoObj.Deleted = false;
                    break;

                case UndoType.Delete:
                    UndoObj.Deleted = true;
                    break;

                case UndoType.Move:
                    coMoveObject(UndoObj);
                    break;

                case UndoType.Rotate:
                    coRotate(UndoObj);
                    break;

                case UndoType.Resize:
                    coResize(UndoObj);

                    break;

                case UndoType.ChangeTexture:
                    coChangeTexture(_newTexDir);
                    break;

                case UndoType.DeleteRow:
                    delRow(_fitment);
                    break;
            }

            _window.Wall.ChangeVisibility(0);
        }

        /// <summary>
        /// Moves the object to _oldMove and keeps the position it left, so two calls bring it back
        /// to where it started. Moveable is forced true for the move and restored afterwards, so
        /// the move applies even when the object is not movable.
        /// </summary>
        private void coMoveObject(SceneObject sceneObject)
        {
            var oldPos = new Vector3(sceneObject.WorldPosition);
            var bufMove = sceneObject.Moveable;
            sceneObject.Moveable = true;
            sceneObject.MoveAbsolute(_oldMove, true);
            sceneObject.Moveable = bufMove;
            _oldMove = (Vector3)oldPos.Clone();
        }

        /// <summary>
        /// The window's outline polygons are shifted by the change in Position caused by the move;
        /// for example, a Position going from (100,0,0) to (150,0,0) moves both polygons by
        /// (50,0,0).
        /// </summary>
        private void coMoveWindow()
        {
            var vec = new Vector3(_window.Position);
            coMoveObject(_window);
            var curPos = _window.Position;
            vec = curPos - vec;
            _window.OuterPoly.Translate(vec);
            _window.InnerPoly.Translate(vec);
            _manager.DragDrop(_window, false);
        }

        /// <summary>
        /// Negating before rotating makes each call reverse the previous one about the z axis.
        /// </summary>
        private void coRotate(SceneObject sceneObject)
        {
            _rotation *= -1.0f;
            sceneObject.Rotate(_rotation, true, Axis.z);
        }

        private void coResize(SceneObject sceneObject)
        {
            // Scales by the reciprocal factor: a resize factor of (2,1,4) is undone with
            // (0.5,1,0.25).
            sceneObject.ScaleObject(1 / _oldResize.x, 1 / _oldResize.y, 1 / _oldResize.z);
        }

        /// <summary>
        /// Captures the current sub-object, or the whole node when none is selected, together with
        /// its index and its texture name before the change. Without a base texture it returns
        /// early and both names stay null.
        /// </summary>
        private void coChangeTexture(SceneObject sceneObject)
        {
            _subObj = sceneObject.CurSub ?? sceneObject.SceneObj;
            _subIndex = sceneObject.CurSubIndex;

            if (_subObj.Material.BaseTexture == null)
                return;

            _oldTexDir = _subObj.Material.BaseTexture.Name;
            _oldTexDir = _oldTexDir.ToLower();

            _newTexDir = _subObj.Material.BaseTexture.Name;
			
            // For example, with CurTexDir "Tex\" and texture "Tex\Oak.png", _newTexDir stays
            // "Tex\Oak.png" and _oldTexDir becomes "oak.png". Replace removes every occurrence of
            // the directory, not only the leading one.
            if (_oldTexDir.StartsWith(sceneObject.CurTexDir.ToLower()))
            {
                _oldTexDir = _oldTexDir.Replace(sceneObject.CurTexDir.ToLower(), "");
            }
			
            // For a name starting with an asterisk, _oldTexDir is rebuilt from the untouched name
            // minus that first character, so its case and any directory are kept.
            if (_oldTexDir.StartsWith("*"))
            {
                _oldTexDir = _subObj.Material.BaseTexture.Name.Remove(0, 1);
            }
        }

        /// <summary>
        /// Applies texDir and stores the texture name it replaced in _newTexDir, so the next call
        /// restores it. Walls take both the name and the change from the sub found at _subIndex,
        /// floors change as a whole, and other objects change _subObj.
        /// </summary>
        private void coChangeTexture(string texDir)
        {
            string oldFile = null;

            if (_subObj.Material.BaseTexture != null)
            {
                oldFile = _subObj.Material.BaseTexture.Name;
            }

            if (UndoObj.Type == ObjType.Wall)
            {
                var wall = (SceneWall)UndoObj;

                if (wall.FindSub(_subIndex).Material.BaseTexture != null)
                {
                    oldFile = wall.FindSub(_subIndex).Material.BaseTexture.Name;
                }

                wall.ChangeTexture(wall.FindSub(_subIndex), texDir);
            }

            // when a floor is changed
            if (UndoObj.Type == ObjType.Floor)
            {
                var floor = (SceneFloor)UndoObj;
                floor.ChangeTexture(texDir);
            }
            else if (UndoObj.Type != ObjType.Wall)
            {
                UndoObj.ChangeTexture(_subObj, texDir);
            }

            _newTexDir = oldFile;
        }

        private static void delRow(SceneFitment fitment)
        {
            fitment.LetExport = !fitment.LetExport;
        }

        /// <summary>
        /// Captures the selected sub-object, its changed-material name, a clone of its material and
        /// its index; unlike the texture capture there is no fallback when CurSub is null.
        /// </summary>
        private void coChangeMaterial(SceneObject sceneObject)
        {
            _subObj = sceneObject.CurSub;
            _preChangedMatName = sceneObject.GetChangedMaterialName(sceneObject.GetSubIndicies(_subObj));
            _oldMaterial = _subObj.Material.Clone() as IMaterial;
            _subIndex = sceneObject.CurSubIndex;
        }

        /// <summary>
        /// Applies _oldMaterial and then keeps the material that was in place before the call as
        /// the new _oldMaterial, so calls alternate. For ordinary objects the changed-material name
        /// is swapped the same way.
        /// </summary>
        private void coChangeMaterial()
        {
            var bufMaterial = _subObj.Material.Clone() as IMaterial;

            if (UndoObj.Type == ObjType.Wall)
            {
                var wall = (SceneWall)UndoObj;

                if (wall.FindSub(_subIndex).Material != null)
                {
                    wall.FindSub(_subIndex).Material.CopyTo(bufMaterial, true);
                    wall.ChangeMaterial(wall.FindSub(_subIndex), _oldMaterial,null);
                }
				
            }
            else if (UndoObj.Type == ObjType.Floor)
            {
                var floor = (SceneFloor)UndoObj;
                floor.ChangeMaterial(_oldMaterial);
            }
            else
            {

                var preChanged = UndoObj.GetChangedMaterialName(UndoObj.GetSubIndicies(_subObj));

                UndoObj.ChangeMaterial(_subObj, _oldMaterial, _preChangedMatName);

                _preChangedMatName = preChanged;
            }

            _oldMaterial = bufMaterial;
        }

        private void coRemoveMeasurement(IBrivelinPreview cygIcon, int nIndex)
        {
            for (int i = 0; i < _measurementPosition.Length; i++)
            {
                _measurementPosition[i] = new Vector3();
            }

            // With nIndex -1 and three measurements, _measurementId becomes 2.
            _measurementId = nIndex < 0 ? cygIcon.MeasurementCount - 1 : nIndex;

            cygIcon.GetMeasurement(_measurementId, ref _measurementNode, _measurementPosition[0], ref _measurementLine,
                                  _measurementPosition[1]);
        }

        /// <summary>
        /// The measurement goes back at the end, so this step's next RemoveMeasurement takes it.
        /// </summary>
        private void coInsertMeasurement(IBrivelinPreview cygIcon)
        {
            _measurementId = cygIcon.MeasurementCount;
            cygIcon.AddMeasurement(_measurementNode, _measurementPosition[0], _measurementLine, _measurementPosition[1]);
            cygIcon.Redraw();
        }

        private void coRemove()
        {
            if(_fitment.CurrentObj == _fitment.ObjId || _action == UndoType.Insert)
                _fitment.Deleted = true;
        }

        /// <summary>
        /// Recomputes the window's dimensions after a scale and refreshes it through the Manager.
        /// </summary>
        private void coUpdateAmount()
        {
            _window.SetDimensions();
            _manager.DragDrop(_window, false);
        }

        /// <summary>
        /// Merged steps over several objects get a generic resource label instead of one article
        /// name, except for window and measurement steps.
        /// </summary>
        private string getArtName()
        {
			if(_undoCount > 1 && _window == null && _action != UndoType.DeleteMeasure && _action != UndoType.InsertMeasure)
			{
                return ResourceHelper.GetString("strObjekte");
			}
			else
			{
                return _artName;
			}
        }

        public float Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public UndoType Action
        {
            get { return _action; }
        }

        public int ObjId
        {
            get { return _objId; }
            set { _objId = value; }
        }

        /// <summary>
        /// The label is the article name, a dash and the action's resource string; actions without
        /// a case here, such as Mirror, get strUnknown.
        /// </summary>
        public string Name
        {
            get
            {
                switch (_action)
                {
                    case UndoType.Insert:
                        return getArtName() + " - " + ResourceHelper.GetString("strInsert");

                    case UndoType.Delete:
                        return getArtName() + " - " + ResourceHelper.GetString("strDelete");

                    case UndoType.Rotate:
                        return getArtName() + " - " + ResourceHelper.GetString("strRotate");

                    case UndoType.Move:
                        return getArtName() + " - " + ResourceHelper.GetString("strMove");

                    case UndoType.Resize:
                        return getArtName() + " - " + ResourceHelper.GetString("strResize");

                    case UndoType.ChangeTexture:
                        return getArtName() + " - " + ResourceHelper.GetString("strChangeTex");

                    case UndoType.ChangeMaterial:
                        return getArtName() + " - " + ResourceHelper.GetString("strChangeMaterial");

                    case UndoType.DeleteRow:
                        return getArtName() + " - " + ResourceHelper.GetString("strDeleteRow");

                    case UndoType.ChangePrice:
                        return getArtName() + " - " + ResourceHelper.GetString("strChangePrice");

                    case UndoType.ChangeDiscount:
                        return getArtName() + " - " + ResourceHelper.GetString("strChangeDiscount");

                    case UndoType.InsertMeasure:
                        return getArtName() + " - " + ResourceHelper.GetString("strInsertMeasure");

                    case UndoType.DeleteMeasure:
                        return getArtName() + " - " + ResourceHelper.GetString("strDeleteMeasure");
                    case UndoType.CreateGroup:
                        return getArtName() + " - " + ResourceHelper.GetString("strCreateGroup");
                    case UndoType.UnGroup:
                        return getArtName() + " - " + ResourceHelper.GetString("strDeleteGroup");
                    default:
                        return getArtName() + " - " + ResourceHelper.GetString("strUnknown");
                }
            }
        }

        /// <summary>
        /// Both accessors go through Clone on get and on set instead of handing the stored array
        /// across directly.
        /// </summary>
        public SceneObjectsArray UndoSelObj { get { return _undoSelObj.Clone(); } set { _undoSelObj = value.Clone(); } }
        public SceneObjectsArray RedoSelObj { get { return _redoSelObj.Clone(); } set { _redoSelObj = value.Clone(); } }

        public SceneObject CurrentObject
        {
            get { return _sceneObj; }
            set { _sceneObj = value; }
        }

        public int UndoCount { get { return _undoCount; } set { _undoCount = value; } }

        /// <summary>
        /// Fixed at construction and null when the price and discount constructor is used;
        /// UndoFitObj below returns _fitment, which group steps replace.
        /// </summary>
        public SceneObject UndoObj { get { return _undoObj; } }
        public SceneObject UndoFitObj { get { return _fitment; } }

    }
}
