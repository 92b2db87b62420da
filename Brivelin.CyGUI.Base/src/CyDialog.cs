namespace Brivelin.CyGUI.Base
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Handles the end of a dialog.
	/// </summary>
	public delegate void CyFinishDialogEventHandler(object sender, CyFinishDialogEventArgs e);

	/// <summary>
	/// Event arguments of the FinishedDialog event.
	/// </summary>
	public class CyFinishDialogEventArgs : EventArgs
	{
		private readonly DialogResult m_Result;

		public CyFinishDialogEventArgs(DialogResult result)
		{
			m_Result = result;
		}

		/// <summary>
		/// How the dialog was ended: OK or Cancel.
		/// </summary>
		public DialogResult Result
		{
			get
			{
				return m_Result;
			}
		}
	}

	/// <summary>
	/// Base of the dialogs: a form with OK and Cancel buttons at its bottom. Either button raises
	/// FinishedDialog with its result, then closes the dialog.
	/// </summary>
	public class CyDialog : Form
	{
		private readonly Button m_OkButton;
		private readonly Button m_CancelButton;

		public event CyFinishDialogEventHandler FinishedDialog;

		public CyDialog()
		{
			m_OkButton = new Button();
			m_OkButton.Text = "OK";
			m_OkButton.DialogResult = DialogResult.OK;
			m_OkButton.Click += new EventHandler(Button_Click);

			m_CancelButton = new Button();
			m_CancelButton.Text = "Cancel";
			m_CancelButton.DialogResult = DialogResult.Cancel;
			m_CancelButton.Click += new EventHandler(Button_Click);

			FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			buttonPanel.Height = m_OkButton.Height + 12;
			buttonPanel.Controls.Add(m_CancelButton);
			buttonPanel.Controls.Add(m_OkButton);
			Controls.Add(buttonPanel);

			AcceptButton = m_OkButton;
			CancelButton = m_CancelButton;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
		}

		private void Button_Click(object sender, EventArgs e)
		{
			DialogResult result = ((Button)sender).DialogResult;
			DialogResult = result;
			if (FinishedDialog != null)
				FinishedDialog(this, new CyFinishDialogEventArgs(result));
			// A handler may have closed the dialog already.
			if (!IsDisposed)
				Close();
		}
	}
}
