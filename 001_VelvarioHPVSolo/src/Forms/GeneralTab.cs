/*
 * GeneralTab is an empty GridItems subclass that gives general rows their own collection type.
 */
using sControl = Velvario.HPV_Solo.Sources.Controls;

namespace Velvario.HPV_Solo.Forms
{
    public class GeneralTab : sControl.GridItems
    { }
}
