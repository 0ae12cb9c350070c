using System.Text.RegularExpressions;

namespace ELNOVAN.Common.Helper
{
  /// <summary>
  /// Stellt Hilfsroutinen zum Überprüfen von Eingaben zur Verfügung
  /// </summary>
  public class InputCheck
  {
    #region Public Methods

    /// <summary>
    /// Überprüft, ob ein Passwort die Passwortregeln erfüllt. Die Passwortregeln findet man unter GARREZA-Common/forms/css/styles.less
    /// </summary>
    /// <param name="password">Passwort</param>
    /// <returns>true = erfüllt Passwortregeln, false = erfüllt nicht die Passwortregeln</returns>
    public static bool CheckPasswordPolicy(string password)
    {
      if (password != null)
      {
        var regexp = "";
        // The lookahead (?=.{8,32}) only requires at least 8 characters; with no end anchor it
        // does not reject passwords longer than 32.
        regexp += "(?=.{8,32})"; // min. Länge des gesamten Passworts
        // This negative lookahead is checked at the first match position only, so any listed
        // character anywhere in the password fails the whole match.
        regexp += "(?!.*[\\s§°*ç/\\\\()@?&+'`;:])"; //keine Leerzeichen, Anführungszeichen/Apostrophe, Backlash/Slashes, geschweifte/eckige Klammern und weitere Sonderzeichen erlaubt
        // The four alternatives below accept any three of four classes: digit, lower-case letter,
        // upper-case letter and special character. Example: "abc12345" fails, "abc1234X" passes.
        regexp += "(^(?=.*\\d)(?=.*[a-z])(?=.*[A-Z]).*$"; //Zahl, Buchstabe klein, Buchstabe gross
        regexp += "|"; // Oder
        regexp += "^(?=.*\\d)(?=.*[a-z])(?=.*[#$%^=~!\\[\\]£€,.]).*$"; //Zahl, Buchstabe klein, Sonderzeichen
        regexp += "|"; // Oder
        regexp += "^(?=.*\\d)(?=.*[A-Z])(?=.*[#$%^=~!\\[\\]£€,.]).*$"; //Zahl, Buchstabe gross, Sonderzeichen
        regexp += "|"; // Oder
        regexp += "^(?=.*[a-z])(?=.*[A-Z])(?=.*[#$%^=~!\\[\\]£€,.]).*$)"; //Buchstabe klein,  Buchstabe gross, Sonderzeichen

        var myRegex = new Regex(regexp);

        return myRegex.Match(password).Success;
      }

      // A null password never satisfies the policy.
      return false;
    }

    /// <summary>
    /// Überprüft ob die Passwörter übereinstimmen
    /// </summary>
    /// <param name="password">Passwort1</param>
    /// <param name="passwordConfirmation">Passwort2</param>
    /// <returns></returns>
    public static bool CheckPassword(string password, string passwordConfirmation)
    {
      // Null and empty are treated as equal, so two missing passwords count as matching.
      var pwd = string.IsNullOrEmpty(password) ? string.Empty : password;
      var pwdConf = string.IsNullOrEmpty(passwordConfirmation) ? string.Empty : passwordConfirmation;
      return pwd == pwdConf;
    }

    #endregion Public Methods
  }
}
