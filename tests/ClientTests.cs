/*
 * Checks the exam client's output without a server. One paper holds a question of each type from 1
 * to 7, with saved answers, keys and attachments. That paper is rendered as HTML for answering and
 * for review, and the countdown control's ticks are driven by reflection to check its events.
 */
using System.Xml;
using Lorririx.NetExam.ExamClient;
using Xunit;

namespace Tests
{
    /// <summary>The exam client (004): the paper as HTML, the countdown (a control: needs the display of xvfb-run).</summary>
    public class ClientTests
    {
        /// <summary>
        /// Each Subject sets OrderNo, QuesType, Score, Key and the examinee's Answer. Question 11
        /// is already answered with B, and question 41 has the partial answer '1949|it's'.
        /// </summary>
        public const string Paper = @"<Rslt_List ExamId='E9' ExamneeId='S001' StoreId='1'><Subjects>
  <Subject QuesId='11' OrderNo='1' QuesType='1' Score='2' Key='B' Answer='B' Image='' Result='0' Analytic='首都是北京' Param='' KnowRange=''><Descript>中国的首都是？</Descript><Items><Item>上海</Item><Item>北京</Item><Item>广州</Item></Items></Subject>
  <Subject QuesId='21' OrderNo='2' QuesType='2' Score='4' Key='AC' Answer='' Image='' Result='0' Analytic='' Param='' KnowRange=''><Descript>下列哪些是偶数？</Descript><Items><Item>2</Item><Item>3</Item><Item>4</Item></Items></Subject>
  <Subject QuesId='31' OrderNo='3' QuesType='3' Score='2' Key='对' Answer='' Image='' Result='0' Analytic='' Param='' KnowRange=''><Descript>地球是圆的。</Descript></Subject>
  <Subject QuesId='41' OrderNo='4' QuesType='4' Score='4' Key='1949|10月1日#十月一日' Answer='1949|it&apos;s' Image='' Result='0' Analytic='' Param='1' KnowRange=''><Descript>新中国成立于____年____。</Descript></Subject>
  <Subject QuesId='51' OrderNo='5' QuesType='5' Score='10' Key='' Answer='' Image='task51.doc' Result='0' Analytic='' Param='' KnowRange='2'><Descript>打开文档，将标题设为黑体。</Descript></Subject>
  <Subject QuesId='61' OrderNo='6' QuesType='6' Score='10' Key='参考答案' Answer='' Image='' Result='0' Analytic='' Param='' KnowRange=''><Descript>简述网络考试的优点。</Descript></Subject>
  <Subject QuesId='71' OrderNo='7' QuesType='7' Score='5' Key='要录入的文字' Answer='' Image='' Result='0' Analytic='' Param='' KnowRange=''><Descript>文字录入</Descript><Items><Item>120</Item></Items></Subject>
</Subjects><Attachs/></Rslt_List>";

        /// <summary>
        /// LoadXml throws on malformed XML, so a broken Paper fails the test here.
        /// </summary>
        public static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void PaperHtmlHasEveryQuestionWithItsOptionsAndAnswerControls()
        {
            string html = ExamPage.getHtmlPaper(Load(Paper), "", true);
            // Each div id joins the OrderNo and the QuesId, as in div_4_41.
            foreach (var id in new[] { "div_1_11", "div_2_21", "div_3_31", "div_4_41", "div_5_51", "div_6_61", "div_7_71" })
                Assert.Contains("id=" + id + " ", html);
            Assert.Contains("一、单选题", html);
            Assert.Contains("七、录入题", html);
            Assert.Contains("value='B' checked/>B、北京", html);                  // the saved answer is checked again
            Assert.Contains("type='checkbox' id='chk_21'", html);
            Assert.Contains("value='对'", html);
            Assert.Contains("name='txt_411'", html);                              // one box per blank
            Assert.DoesNotContain("name='txt_412'", html);
            Assert.Contains("value='1949'", html);
            // The XML entity &apos; loads as a plain apostrophe. The HTML must write it as &#39;
            // so the single-quoted value attribute is not cut short.
            Assert.Contains("value='it&#39;s'", html);                            // an earlier answer with an apostrophe comes back whole
            Assert.Contains("window.external.OpenFile('51','task51.doc')", html);
            Assert.Contains("<textarea id='TextArea61'", html);
            // The 120 comes from the single Item of question 71.
            Assert.Contains("inputStart('71',120)", html);
            Assert.Contains("要录入的文字", html);
            // The title carries question 11's Key B.
            Assert.Contains("title='参考答案：B'", html);
        }

        [Fact]
        public void ReviewOfAnOperationAnswerWithBracesShowsItsSteps()
        {
            var doc = Load(Paper);
            var op = doc.SelectSingleNode("//Subject[@QuesId='51']");
            // Each line of the answer becomes a numbered step, and the braces are kept as written.
            op.Attributes["Answer"].Value = "标题字体 {黑体}\n段落 {0}";
            op.Attributes["Result"].Value = "5";
            string html = ExamPage.getHtmlPaperView(doc, "期末考试", "得分:5");
            Assert.Contains("第1步：标题字体 {黑体}", html);
            Assert.Contains("第2步：段落 {0}", html);
            // Result 5 is shown with one decimal place.
            Assert.Contains("扣：5.0 分", html);
        }

        [Fact]
        public void TimerWarnsAtItsThresholdsAndTellsWhenTimeIsUp()
        {
            var timer = new Lorririx.NetExam.ExamClient.UC.UcTimer();
            var events = new System.Collections.Generic.List<string>();
            timer.onTimeWarning += s => events.Add("warn " + s);
            timer.onTimeIsUp += () => events.Add("up");
            // These are the remaining-seconds thresholds that raise onTimeWarning.
            timer.SetCheckSeconds(new[] { 60, 1 });
            timer.SetSeconds(62);
            timer.Start();
            var tick = timer.GetType().GetMethod("timer1_Tick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Each tick is invoked directly as one second. The 62 ticks count from 62 to 0,
            // passing 60 and then 1, so the expected order is warn 60, warn 1, up.
            for (int i = 0; i < 62; i++) tick.Invoke(timer, new object[] { null, null });
            Assert.Equal(new[] { "warn 60", "warn 1", "up" }, events);
            Assert.False(timer.IsRun);
            Assert.Equal(0, timer.Minute);
        }
    }
}
