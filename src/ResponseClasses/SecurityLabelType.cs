/*
 * Label kinds for documents and non-documents, fixed at zero and one.
 */
namespace Miletra.ResponseClasses
{
    public enum SecurityLabelType
    {
        ForDocument = 0,
        ForNonDocument = 1
    }
}
