// Stands in for Microsoft.Ink.dll (Tablet PC handwriting SDK), which is not available here.
// The program only declares fields of these two types and never uses them.
namespace Microsoft.Ink
{
    public class InkCollector
    {
    }

    public class RecognizerContext
    {
    }
}
