/*
 * Holds one seat's display data: the student's ID, name, sex, photo, online state and the IP of
 * the machine in use. Every property reads and writes its own private field, with no checks or
 * conversion.
 */
namespace Lorririx.NetExam.BLL
{
    using System.Drawing;

    public class SeatEntity
    {
        private string ip;
        private string name;
        private string onlineState;
        /// <summary>
        /// The photo is held as a System.Drawing Image object.
        /// </summary>
        private Image photo;
        private string sex;
        private string studentId;

        public string IP
        {
            get
            {
                return this.ip;
            }
            set
            {
                this.ip = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Online state is kept as text, matching the string OnlineState codes that the exam
        /// queries read and write.
        /// </summary>
        public string OnlineState
        {
            get
            {
                return this.onlineState;
            }
            set
            {
                this.onlineState = value;
            }
        }

        public Image Photo
        {
            get
            {
                return this.photo;
            }
            set
            {
                this.photo = value;
            }
        }

        public string Sex
        {
            get
            {
                return this.sex;
            }
            set
            {
                this.sex = value;
            }
        }

        public string StudentId
        {
            get
            {
                return this.studentId;
            }
            set
            {
                this.studentId = value;
            }
        }
    }
}
