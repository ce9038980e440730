/*
 * Creates one shared text input form, one numeric input form and one choice input form, and keeps
 * them in public static fields so callers reuse these instances.
 */
using System.Windows.Forms;
using System.Resources;

namespace Velvario.HPV_Solo.Screens.Common
{
  public class DialogBoxes
  {
        public static Velvario.HReports.TextInput textInputForm;
        public static Velvario.HReports.NumericInput numericInputForm;
        public static Velvario.HReports.ChoiceInput choiceInputForm;
      /// <summary>
      /// The static constructor runs once, before any of these fields is first read, so the forms
      /// are already built.
      /// </summary>
      static DialogBoxes()
      {
          textInputForm = new Velvario.HReports.TextInput();
          numericInputForm = new Velvario.HReports.NumericInput();
          choiceInputForm = new Velvario.HReports.ChoiceInput();
      }
  }
}
