using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using WelraNor;
using Xunit;

namespace Tests
{
    public class OfficeTests
    {
        static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "wn" + Guid.NewGuid().ToString("N") + ext);
        }

        internal static string MakePptx(params string[] paragraphs)
        {
            string file = TempFile(".pptx");
            using (var doc = PresentationDocument.Create(file, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var part = doc.AddPresentationPart();
                var slide = part.AddNewPart<SlidePart>();
                var body = new P.TextBody(new A.BodyProperties());
                foreach (string p in paragraphs) body.Append(new A.Paragraph(new A.Run(new A.Text(p))));
                slide.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(new P.Shape(body))));
                part.Presentation = new P.Presentation(new P.SlideIdList(new P.SlideId { Id = 256U, RelationshipId = part.GetIdOfPart(slide) }));
            }
            return file;
        }

        internal static string[] PptxParagraphs(string file)
        {
            using (var doc = PresentationDocument.Open(file, false))
                return doc.PresentationPart.SlideParts.Single().Slide.Descendants<A.Paragraph>().Select(p => p.InnerText).ToArray();
        }

        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void ExcelExportIsReadBackAndAppendedTo(string ext)
        {
            string file = TempFile(ext);
            // 同 Share.ExportSentsToExcel：新文件写标题和记录后另存
            ExcelHelper eh = new ExcelHelper(false);
            eh.SetCellValue(1, 1, "原文");
            eh.SetCellValue(1, 2, "初译文");
            eh.SetCellBackColor(1, 1, 1, 38);
            for (int i = 0; i < 3; i++)
            {
                eh.SetCellValue(i + 2, 1, "source " + i);
                eh.SetCellValue(i + 2, 2, "译文" + i);
            }
            eh.SetWorkSheetAutoFit(1);
            eh.SaveToFile(file);
            eh.Dispose();
            Assert.Equal(3, ExcelHelper.ReadExceRecordCount(file, "Sheet1"));
            // 追加：已有记录数之后接着写，保存原文件
            int count = ExcelHelper.ReadExceRecordCount(file, "Sheet1");
            eh = new ExcelHelper(file, false);
            Assert.Equal(new[] { "Sheet1" }, eh.GetWorkSheetNames());
            eh.SetCellValue(count + 2, 1, "appended");
            eh.SetCellValue(count + 2, 2, "追加");
            eh.SaveFile();
            eh.Dispose();
            Assert.Equal(4, ExcelHelper.ReadExceRecordCount(file, "sheet1"));
            var table = ExcelHelper.ReadExceToDataSet(file, "Sheet1", 100).Tables[0];
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal("原文", table.Columns[0].ColumnName);
            Assert.Equal("译文0", table.Rows[0][1].ToString());
            Assert.Equal("追加", table.Rows[3][1].ToString());
            Assert.Equal(2, ExcelHelper.ReadExceToDataSet(file, "Sheet1", 2).Tables[0].Rows.Count);
            Assert.Null(ExcelHelper.ReadExceToDataSet(file, "Sheet9", 2));
        }

        [Fact]
        public void PostMessageReachesTheFormsWndProc()
        {
            var got = new List<int[]>();
            PostTarget t = new PostTarget(got);
            com.OsApi.PostMessage(t.Handle.ToInt32(), 1524, -1, 5);
            com.OsApi.PostMessage(t.Handle.ToInt32(), 1055, 0, 0);
            DateTime end = DateTime.Now.AddSeconds(10);
            while (got.Count < 2 && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
            Assert.Equal(new[] { 1524, -1, 5 }, got[0]);
            Assert.Equal(1055, got[1][0]);
            t.Dispose();
        }

        class PostTarget : Form
        {
            readonly List<int[]> got;
            public PostTarget(List<int[]> got) { this.got = got; }
            protected override void WndProc(ref Message m)
            {
                if (m.Msg >= 1024) got.Add(new[] { m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32() });
                base.WndProc(ref m);
            }
        }
    }
}
