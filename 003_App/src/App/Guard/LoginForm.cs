/*
 * Provides a license dialog where the user enters a key and email, then activates, deactivates,
 * looks up a key or registers through the async calls on LicenseManager, with the outcome shown in
 * one message label. The constructor places the text fields with a running top offset. The Load
 * handler sizes and places the buttons once text can be measured, then widens the dialog to fit
 * them. Each async handler wraps its await in BusyBegin and BusyEnd. On success it reloads the
 * status from LicenseManager.currentLicense and calls PalettePanel.RefreshAllPanels.
 * CredentialsDialog collects the email and password used for registration.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Localization;

namespace App.Guard
{
sealed class LoginForm : Form
{
    readonly TextBox _key = new TextBox();
    readonly TextBox _email = new TextBox();
    readonly Label _msg = new Label { AutoSize = false, Height = 64 };
    readonly Button _activate, _deactivate, _openSite, _cancel, _register, _forgotKey;

    public LoginForm()
    {
        Text = StringTable.GetString404();
        Font = new System.Drawing.Font(StringTable.GetString405(), 11f);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new System.Drawing.Size(560, 330);
        ShowInTaskbar = false;

        // Running top coordinate for the stacked controls; the Load delegate captures it and reads
        // it after the constructor ends, when it has reached 16+26+40+26+42+70 = 220, so the first
        // button row sits at y = 220.
        int y = 16;
        Controls.Add(new Label { Text = StringTable.GetString406(), Left = 16, Top = y, Width = 520 });
        y += 26;
        _key.SetBounds(16, y, 528, 30);
        _key.CharacterCasing = CharacterCasing.Upper;
        Controls.Add(_key);
        y += 40;
        Controls.Add(new Label { Text = StringTable.GetString407(), Left = 16, Top = y, Width = 520 });
        y += 26;
        _email.SetBounds(16, y, 528, 30);
        Controls.Add(_email);
        y += 42;
        _msg.SetBounds(16, y, 528, 64);
        Controls.Add(_msg);
        y += 70;

        _activate = new Button { Text = StringTable.GetString398(), Height = 40 };
        _deactivate = new Button { Text = StringTable.GetString399(), Height = 40 };
        _openSite = new Button { Text = StringTable.GetString400(), Height = 40 };
        _cancel = new Button { Text = StringTable.GetString401(), Height = 40 };
        _register = new Button { Text = StringTable.GetString402(), Height = 36 };
        _forgotKey = new Button { Text = StringTable.GetString403(), Height = 36 };
        Controls.Add(_activate); Controls.Add(_deactivate);
        Controls.Add(_openSite); Controls.Add(_register);
        Controls.Add(_forgotKey); Controls.Add(_cancel);
        Load += delegate
        {
            const int minH = 40;
            // Button height is the measured text height plus 16, never below 40.
            int btnH = Math.Max(minH, TextRenderer.MeasureText(StringTable.GetString671(), Font).Height + 16);
            int x = 16;
            foreach (Button b in new[] { _activate, _deactivate, _openSite })
            {
                int w = MeasureButtonWidth(b, 120);
                b.SetBounds(x, y, w, btnH);
                x += w + 8;
            }
            // Right edge of the first button row; subtracting 8 removes the gap added after the
            // last button.
            int widths = x - 8;
            int y2 = y + btnH + 8;
            _forgotKey.SetBounds(16, y2, MeasureButtonWidth(_forgotKey, 160), btnH);
            _register.SetBounds(_forgotKey.Right + 8, y2, MeasureButtonWidth(_register, 160), btnH);
            int cancelW = MeasureButtonWidth(_cancel, 100);
            // Client width is the widest row, with a floor of 560, plus a 16 px right margin; if
            // row one ends at 400 and the second row needs 450, the width is 560 + 16 = 576.
            int clientW = Math.Max(Math.Max(widths, _register.Right + 8 + cancelW), 560) + 16;
            // Right-aligns Cancel so its right edge sits 16 px in from the client edge.
            _cancel.SetBounds(clientW - 16 - cancelW, y2, cancelW, btnH);
            // With btnH = 40, y2 = 220 + 48 = 268, so the client height becomes 268 + 40 + 16 =
            // 324.
            ClientSize = new System.Drawing.Size(clientW, y2 + btnH + 16);
            // Make the text inputs span the full dialog width.
            foreach (Control c in new Control[] { _key, _email, _msg })
                c.Width = clientW - 32;
        };

        AcceptButton = _activate;
        CancelButton = _cancel;

        // Pre-fills the inputs from the stored license, falling back to a table string when a
        // value is null.
        _key.Text = LicenseManager.currentLicense.LicenseKey ?? StringTable.LookupString54();
        _email.Text = LicenseManager.currentLicense.Email ?? StringTable.LookupString54();
        UpdateStatus(LicenseManager.currentLicense);

        _activate.Click += async delegate
        {
            BusyBegin(StringTable.GetString664());
            // A null result is treated as success; any other string is shown as a warning.
            string err = await LicenseManager.ActivateAsync(_key.Text, _email.Text);
            BusyEnd();
            // On success UpdateStatus runs after BusyEnd, so the deactivate button ends up enabled
            // only for an active license.
            if (err != null) Notice(err, true);
            else { UpdateStatus(LicenseManager.currentLicense); PalettePanel.RefreshAllPanels(); }
        };

        _deactivate.Click += async delegate
        {
            // Asks for confirmation first; any answer other than Yes leaves the license untouched.
            if (MessageBox.Show(this, StringTable.GetString665(), StringTable.GetString399(),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            BusyBegin(StringTable.GetString666());
            string err = await LicenseManager.DeactivateAsync();
            BusyEnd();
            if (err != null) Notice(err, true);
            else { UpdateStatus(LicenseManager.currentLicense); PalettePanel.RefreshAllPanels(); }
        };

        _openSite.Click += delegate
        {
            // Opens the address through the shell; any failure to launch is swallowed, so the
            // dialog stays open with no message.
            try { Process.Start(new ProcessStartInfo(StringTable.GetString670()) { UseShellExecute = true }); }
            catch { }
        };

        _forgotKey.Click += async delegate
        {
            string email = _email.Text.Trim();
            // Rejects input with no '@' (index -1) or with '@' first (index 0); "a@b" has index 1
            // and passes.
            if (email.IndexOf('@') < 1)
            {
                Notice(StringTable.GetString667(), true);
                _email.Focus();
                return;
            }
            BusyBegin(StringTable.GetString668());
            string reply = await LicenseManager.LookupAsync(email);
            BusyEnd();
            // The lookup reply is always shown in the non-warning colour, and the status is not
            // reloaded.
            Notice(reply, false);
        };

        _register.Click += async delegate
        {
            string email, password;
            // The email and password are copied out before the using block disposes the dialog.
            using (var dlg = new CredentialsDialog(_email.Text))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                email = dlg.Email;
                password = dlg.Password;
            }
            BusyBegin(StringTable.GetString669());
            string err = await LicenseManager.RegisterAsync(email, password);
            BusyEnd();
            if (err != null) Notice(err, true);
            else
            {
                // Refills both inputs, because a successful registration can change the key and
                // email held by the current license.
                _key.Text = LicenseManager.currentLicense.LicenseKey ?? StringTable.LookupString54();
                _email.Text = LicenseManager.currentLicense.Email ?? StringTable.LookupString54();
                UpdateStatus(LicenseManager.currentLicense);
                PalettePanel.RefreshAllPanels();
            }
        };

        _cancel.Click += delegate { Close(); };
    }

    void UpdateStatus(LicenseManager.LicenseInfo r)
    {
        if (r.IsActive)
        {
            // The active message joins the status text, a plan part only when Plan is non-empty,
            // and the local machine name.
            Notice(StringTable.GetString408() + r.StatusMessage + (string.IsNullOrEmpty(r.Plan) ? StringTable.LookupString54() : StringTable.LookupString366() + r.Plan) + StringTable.GetString409() + Environment.MachineName, false);
        }
        else
        {
            // An inactive license is shown as a warning only if a key is present; with no key the
            // text uses the normal colour.
            Notice(r.StatusMessage, !string.IsNullOrEmpty(r.LicenseKey));
        }
        _deactivate.Enabled = r.IsActive;
    }

    void Notice(string text, bool warn)
    {
        _msg.Text = text;
        // Warnings use a dark orange; normal messages use a green.
        _msg.ForeColor = warn
            ? System.Drawing.Color.FromArgb(160, 90, 0)
            : System.Drawing.Color.FromArgb(20, 110, 60);
    }

    void BusyBegin(string text)
    {
        // Only the four server actions are disabled; the site and Cancel buttons stay usable while
        // a request runs.
        _activate.Enabled = _deactivate.Enabled = _register.Enabled = _forgotKey.Enabled = false;
        Notice(text, false);
        Cursor = Cursors.WaitCursor;
    }

    void BusyEnd()
    {
        _activate.Enabled = _deactivate.Enabled = _register.Enabled = _forgotKey.Enabled = true;
        Cursor = Cursors.Default;
    }

    // 28 px padding covers the horizontal button frame and text margins.
    internal static int MeasureButtonWidth(Button b, int floor)
    {
        // The floor keeps short labels from giving narrow buttons; text 60 px wide gives 88,
        // raised to a floor of 120.
        var size = TextRenderer.MeasureText(b.Text, b.Font);
        return Math.Max(floor, size.Width + 28);
    }
}

/// <summary>
/// Modal prompt that starts with a given email and returns the trimmed email and the untrimmed
/// password. Its OK and Cancel buttons set DialogResult, which closes the dialog and is checked by
/// the register handler.
/// </summary>
sealed class CredentialsDialog : Form
{
    readonly TextBox _email = new TextBox();
    readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
    public string Email { get { return _email.Text.Trim(); } }
    public string Password { get { return _password.Text; } }

    public CredentialsDialog(string email)
    {
        Text = StringTable.GetString402();
        Font = new System.Drawing.Font(StringTable.GetString405(), 11f);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new System.Drawing.Size(440, 250);
        ShowInTaskbar = false;

        Controls.Add(new Label { Text = StringTable.GetString410(), Left = 16, Top = 14, Width = 400 });
        _email.SetBounds(16, 40, 408, 30);
        // A null email falls back to a table string, so the Shown check below reads a non-null
        // Text.
        _email.Text = email ?? StringTable.LookupString54();
        Controls.Add(_email);

        Controls.Add(new Label { Text = StringTable.GetString411(), Left = 16, Top = 80, Width = 400 });
        _password.SetBounds(16, 106, 408, 30);
        Controls.Add(_password);

        Controls.Add(new Label
        {
            Text = StringTable.GetString412(),
            Left = 16, Top = 144, Width = 408, Height = 40,
            ForeColor = System.Drawing.Color.FromArgb(90, 90, 90),
        });

        // Setting DialogResult on the button makes a click close the dialog with that result,
        // without any click handler.
        var save = new Button { Text = StringTable.GetString413(), DialogResult = DialogResult.OK };
        save.SetBounds(216, 196, 100, 38);
        var cancel = new Button { Text = StringTable.GetString414(), DialogResult = DialogResult.Cancel };
        cancel.SetBounds(324, 196, 100, 38);
        Controls.Add(save);
        Controls.Add(cancel);
        AcceptButton = save;
        CancelButton = cancel;

        Shown += delegate
        {
            // Puts focus on the password when an email is already filled in, and otherwise on the
            // email field.
            if (_email.Text.Length > 0) _password.Focus(); else _email.Focus();
        };
    }
}
}
