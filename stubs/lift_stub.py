#!/usr/bin/env python3
"""Stand-in for the lift controller on the serial port (the device itself can't be had here).

Opens a pseudo-terminal, links its slave to PATH (default /tmp/ttyLIFT0) and keeps it open, so
the program can open PATH as its port. Prints one line per step. It answers:
  lift frames   1B 10 handle len payload crcH crcL
    0x80 0x82 0x84 0x86 0x88  keeps the block, answers 'O' 'K' handle 00 crc
    0x81 0x83 ... 0x89        answers 'U' 'P' handle len + the block kept for handle - 1
    0xC1                      answers 'O' 'K' C1 01 <version: major high nibble, minor low>
    and after each, a debug frame 'U' 'P' F0 len <type> <the frame it got>, type 0 .. 4 in turn;
  firmware frames  AA len cmd payload crcH crcL (CRC over len .. payload)
    0x90 keeps the data at its address, 0x92 checks length and CRC of the image, 0x91 ends;
    each answered with the ack AA 03 80 cmd 00 crc, except a 0x92 that does not match.

usage: lift_stub.py [PATH] [--version 1.3]
"""
import os
import sys
import tty

BLOCK_SIZES = {0x80: 20, 0x82: 10, 0x84: 40, 0x86: 30, 0x88: 220}


def crc16(data):
    """CRC of SerialPortPro.Calc_CRC: poly 0x8005, start 0, MSB first, no final XOR."""
    crc = 0
    for byte in data:
        for _ in range(8):
            if bool(crc & 0x8000) != bool(byte & 0x80):
                crc = ((crc << 1) ^ 0x8005) & 0xFFFF
            else:
                crc = (crc << 1) & 0xFFFF
            byte = (byte << 1) & 0xFF
    return crc


def with_crc(frame, start=0):
    crc = crc16(frame[start:])
    return frame + bytes([crc >> 8, crc & 0xFF])


class Device:
    def __init__(self, fd, version):
        self.fd = fd
        self.version = version
        self.blocks = {}
        self.debug_type = 0
        self.image = {}
        self.buf = bytearray()

    def send(self, data):
        os.write(self.fd, data)

    def feed(self, data):
        self.buf += data
        while self.buf:
            if self.buf[0] == 0x1B:
                if len(self.buf) < 4 or len(self.buf) < self.buf[3] + 6:
                    return
                size = self.buf[3] + 6
                frame = bytes(self.buf[:size])
                del self.buf[:size]
                self.lift_frame(frame)
            elif self.buf[0] == 0xAA:
                if len(self.buf) < 2 or len(self.buf) < self.buf[1] + 4:
                    return
                size = self.buf[1] + 4
                frame = bytes(self.buf[:size])
                del self.buf[:size]
                self.firmware_frame(frame)
            else:
                del self.buf[0]

    def lift_frame(self, frame):
        handle, payload = frame[2], frame[4:-2]
        if crc16(frame[:-2]) != (frame[-2] << 8 | frame[-1]):
            print("lift frame %02X: bad CRC, no answer" % handle, flush=True)
            return
        if handle in BLOCK_SIZES:
            self.blocks[handle] = payload
            print("lift frame %02X: kept %d bytes: %s" % (handle, len(payload), payload.hex(" ")), flush=True)
            self.send(with_crc(b"OK" + bytes([handle, 0])))
        elif handle - 1 in BLOCK_SIZES:
            block = self.blocks.get(handle - 1, bytes(BLOCK_SIZES[handle - 1]))
            print("lift frame %02X: sent the %d bytes of %02X" % (handle, len(block), handle - 1), flush=True)
            self.send(with_crc(b"UP" + bytes([handle, len(block)]) + block))
        elif handle == 0xC1:
            major, minor = self.version
            print("lift frame C1: version V%d.%d" % (major, minor), flush=True)
            self.send(with_crc(b"OK" + bytes([0xC1, 1, major << 4 | minor])))
        else:
            print("lift frame %02X: unknown, no answer" % handle, flush=True)
            return
        debug = bytes([self.debug_type]) + frame
        print("debug frame: type %d" % self.debug_type, flush=True)
        self.send(with_crc(b"UP" + bytes([0xF0, len(debug)]) + debug))
        self.debug_type = (self.debug_type + 1) % 5

    def firmware_frame(self, frame):
        cmd, payload = frame[2], frame[3:-2]
        if crc16(frame[1:-2]) != (frame[-2] << 8 | frame[-1]):
            print("firmware frame %02X: bad CRC, no answer" % cmd, flush=True)
            return
        if cmd == 0x90:
            address = int.from_bytes(payload[:4], "big")
            self.image[address] = payload[4:]
            print("firmware 90: %d bytes at address %d" % (len(payload) - 4, address), flush=True)
        elif cmd == 0x92:
            length = int.from_bytes(payload[:4], "big")
            crc = payload[4] << 8 | payload[5]
            image = b"".join(self.image[a] for a in sorted(self.image))
            length_ok = length == len(image)
            crc_ok = crc == crc16(image)
            print("firmware 92: length %d %s, CRC %04X %s" % (length, "ok" if length_ok else "bad (kept %d)" % len(image),
                                                             crc, "ok" if crc_ok else "bad"), flush=True)
            if not (length_ok and crc_ok):
                return
        elif cmd == 0x91:
            print("firmware 91: the firmware is complete (%d bytes)" % sum(map(len, self.image.values())), flush=True)
            self.image = {}
        elif cmd == 0x80:
            return
        else:
            print("firmware frame %02X: unknown" % cmd, flush=True)
        self.send(with_crc(bytes([0xAA, 3, 0x80, cmd, 0]), 1))


def main():
    args = sys.argv[1:]
    version = (1, 3)
    if "--version" in args:
        i = args.index("--version")
        version = tuple(int(v) for v in args[i + 1].split("."))
        del args[i:i + 2]
    path = args[0] if args else "/tmp/ttyLIFT0"

    master, slave = os.openpty()
    tty.setraw(master)
    tty.setraw(slave)
    if os.path.lexists(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    print("lift stand-in on %s (%s), version V%d.%d" % (path, os.ttyname(slave), version[0], version[1]), flush=True)
    device = Device(master, version)
    try:
        while True:
            device.feed(os.read(master, 4096))
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(path)


if __name__ == "__main__":
    main()
