/*
 * Static slots, each keeping one shared FmSpace or FmExamPaper instance for the whole process.
 */
namespace Lorririx.NetExam.ExamClient.BLL
{
    public class FormCache
    {
        public static FmSpace FmSpaceInstance { get; set; }

        public static FmExamPaper FmExamPaperInstance { get; set; }
        
    }
}
